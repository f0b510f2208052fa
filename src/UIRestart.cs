/// <summary>
/// Gaze button for the restart option, as UIDriver is; counts its votes under "votesRestart".
/// </summary>
public class UIRestart : UIDriver {
    protected override string VoteKey {
        get { return "votesRestart"; }
    }
}
