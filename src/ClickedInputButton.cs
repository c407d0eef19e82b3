/// <summary>
/// A touch button whose pressed state the mobile input reads, as RepeatButtons keeps it.
/// </summary>
public class ClickedInputButton : RepeatButtons
{
}
