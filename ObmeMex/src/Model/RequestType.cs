/*
 * Request kinds whose values 0 to 5 index RequestTypePresenter's description list.
 */
namespace ObmeMex.Model
{
    public enum RequestType
    {
        SupportRequest = 0,
        BugInfo = 1,
        ProjectAssistance = 2,
        LicenseIssues = 3,
        NewFunctionalityRequest = 4,
        PostProcessorRequest = 5,
    }
}
