/// <summary>
/// Called once a dialog has closed, with the result it closed with ("POSITIVE", "NEGATIVE",
/// "CANCELED" or null).
/// </summary>
public delegate void DialogHandler(Dialog dialog, string result);
