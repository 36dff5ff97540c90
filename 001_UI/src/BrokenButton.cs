/*
 * A toggle button that re-checks itself after every press, so pressing never leaves it unchecked.
 */
using System;

public class BrokenButton : ToogleButton
{
    protected override void OnPressedAction(object sender, EventArgs e)
    {
        base.OnPressedAction(sender, e);
        IsChecked = true;
    }
}
