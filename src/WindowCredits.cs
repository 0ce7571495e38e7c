/*
 * Credits screen that builds one entry per serialized CreditsEntryData under a grid in Awake. Its
 * back button returns to the previous window through MenuManager.PopWindow.
 */
using System;
using UnityEngine;

public class WindowCredits : Window
{
    [SerializeField] private Button backButton;
    
    [SerializeField] private CreditsEntryData[] creditsData;
    
    [SerializeField] private CreditsEntry creditEntryPrefab;
    
    [SerializeField] private UIGrid grid;
    
    [SerializeField] private PurchaseButtonController purchaseButtonController;

    [Serializable]
    public class CreditsEntryData
    {
        public string Name;
        
        public string Role;
    
        public string Url;
    }

    protected void Awake()
    {
        backButton.OnClicked += OnBackButtonClicked;

        foreach (CreditsEntryData entry in creditsData)
        {
            CreditsEntry entryInstance = Instantiate(creditEntryPrefab) as CreditsEntry;
            entryInstance.SetInfo(entry);

            // Re-parenting keeps the world scale, so the local scale is reset to one to match the
            // grid's space.
            entryInstance.transform.parent = grid.transform;
            entryInstance.transform.localScale = Vector3.one;
        }

        // Asks the grid to lay out the newly added entries.
        grid.repositionNow = true;
    }

    private void OnBackButtonClicked(Button button)
    {
        MenuManager.Instance.PopWindow();
    }

    protected override void OnShow()
    {
        if(purchaseButtonController)
        {
            purchaseButtonController.Show();
        }
    }
}
