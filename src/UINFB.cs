/// <summary>
/// Gaze button for the NFB option, as UIDriver is; counts its votes under "votesNFB".
/// </summary>
public class UINFB : UIDriver {
    protected override string VoteKey {
        get { return "votesNFB"; }
    }
}
