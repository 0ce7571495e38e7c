/*
 * Shows and hides the game's UI windows as a singleton. Awake maps each MenuState to a serialized
 * Window and hides them all. A stack then holds the open windows; only the top one is shown and
 * updated each frame. ChangeWindow replaces the whole stack, PushWindow and PopWindow layer
 * windows over the current one, and CloseAll hides and empties everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuManager : SingletonBehaviour<MenuManager> {

    public enum MenuState
    {
        MainMenu,   
        PauseMenu,
		GameOverMenu,
        Options,
        AuthenticateGamecenter,
        Purchase,
        Instruction,
        Credits,
        InGame,
        MessageBox,
        PurchaseBox
    }

    [SerializeField]
    private Window mainMenu = null;
    [SerializeField]
    private Window pauseMenu = null;
    [SerializeField]
    private Window gameOverMenu = null;
    [SerializeField]
    private Window optionsMenu = null;
    [SerializeField]
    private Window purchaseMenu = null;
    [SerializeField]
    private Window instructionMenu = null;
    [SerializeField]
    private Window creditsMenu = null;
    [SerializeField]
    private Window inGameGui = null;
    [SerializeField]
    private MessageBox messageBox = null;
    [SerializeField]
    private PurchaseBox purchaseBox = null;

    /// <summary>
    /// Awake adds every MenuState except AuthenticateGamecenter; looking up a missing key throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<MenuState, Window> states;


    /// <summary>
    /// The top entry is the visible window; entries below stay hidden until popping uncovers them.
    /// </summary>
    private Stack<Window> menuStack;

    void Awake()
    {
        states = new Dictionary<MenuState, Window>();
        states.Add(MenuState.MainMenu, mainMenu);
        states.Add(MenuState.PauseMenu, pauseMenu);
		states.Add(MenuState.GameOverMenu, gameOverMenu);
        states.Add(MenuState.Options, optionsMenu);
        states.Add(MenuState.Purchase, purchaseMenu);
        states.Add(MenuState.Instruction, instructionMenu);
        states.Add(MenuState.Credits, creditsMenu);
        states.Add(MenuState.InGame, inGameGui);
        states.Add(MenuState.MessageBox, messageBox);
        states.Add(MenuState.PurchaseBox, purchaseBox);

        foreach (KeyValuePair<MenuState, Window> state in states)
        {
            // Unity's bool conversion skips unassigned or destroyed windows, so empty inspector
            // slots are tolerated here.
            if (state.Value)
            {
                // first we hide all windows to make sure we don't start
                // with overlapping windows in the scene.
                state.Value.Hide();
            }
        }

        menuStack = new Stack<Window>();
    }

    void Update()
    {
        if (menuStack.Count > 0)
        {
            Window current = menuStack.Peek();
            if (current)
            {
                // Only the top window gets this call each frame.
                current.Update();
            }
        }

    }

    public void ChangeWindow(MenuState state)
    {
        // Only the top is hidden, because PushWindow already hid the windows below it.
        if (menuStack.Count > 0)
        {
            menuStack.Peek().Hide();
            menuStack.Clear();
        }

        // An unassigned window can still be pushed; the check below only skips showing it.
        menuStack.Push(states[state]);
        
        if (menuStack.Peek())
        {
            menuStack.Peek().Show();
        }
    }

    public void PushWindow(MenuState state)
    {
        // Peek throws InvalidOperationException on an empty stack, so a window must already be
        // open, for example from ChangeWindow.
        if (menuStack.Peek())
        {
            menuStack.Peek().Hide();
        }
        menuStack.Push(states[state]);

        if (menuStack.Peek())
        {
            menuStack.Peek().Show();
        }

    }

    public void PopWindow()
    {
        // An unassigned or destroyed top entry is not popped. Popping the only window leaves the
        // stack empty, and the next Peek then throws.
        if (menuStack.Peek())
        {
            menuStack.Peek().Hide();      
            menuStack.Pop();
        }
        
        if (menuStack.Peek())
        {
            menuStack.Peek().Show();
        }
    }

    public void CloseAll()
    {
        // Hides every stacked window, including ones below the top that are already hidden.
        foreach (Window menu in menuStack)
        {
            menu.Hide();
        }
        
        menuStack.Clear();
    }

    public void ShowMessageBox(string title, string message)
    {
        PushWindow(MenuState.MessageBox);
        // Pushed over the current window, so its back button's PopWindow returns to that window.
        messageBox.SetMessage(title, message);
    }

    public void SetMessageBoxDelegate(MessageBox.OnClickedButtonDelegate evenHandler)
    {
        if (messageBox != null)
        {
            // Handlers accumulate with +=, and combining with null leaves the event as it was.
            messageBox.onClickedButton += evenHandler;
        }
    }
}
