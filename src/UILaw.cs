/// <summary>
/// Gaze button for the lawmakers option, as UIDriver is; counts its votes under "votesLaw".
/// </summary>
public class UILaw : UIDriver {
    protected override string VoteKey {
        get { return "votesLaw"; }
    }
}
