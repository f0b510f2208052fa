/// <summary>
/// Gaze button for the insurance option, as UIDriver is; counts its votes under "votesInsurance".
/// </summary>
public class UIInsurance : UIDriver {
    protected override string VoteKey {
        get { return "votesInsurance"; }
    }
}
