// Stand-in for Daikon Forge GUI's dfSprite (no Unity here): a control that holds its atlas and sprite name.
public class dfSprite : dfControl
{
    public dfAtlas Atlas { get; set; }
    public string SpriteName { get; set; }
}
