// Stand-in for Daikon Forge GUI's dfLabel (no Unity here): a control that holds its text.
public class dfLabel : dfControl
{
    public string Text { get; set; }
}
