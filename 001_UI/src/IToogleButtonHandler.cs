/// <summary>
/// Callback type taking the ToogleButton that raised it and a checked flag.
/// </summary>
public delegate void ToogleButtonHandler(ToogleButton sender, bool isChecked);
