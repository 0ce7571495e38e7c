/*
 * Window with no behaviour of its own beyond the base show and hide.
 */
using UnityEngine;

public class WindowHighscores : Window
{
    
}
