// Stand-in for Syncfusion.SfProgressBar.XForms (not the real library): the state of one step of a step progress bar.
namespace Syncfusion.XForms.ProgressBar
{
    public enum StepStatus
    {
        NotStarted,
        InProgress,
        Completed
    }
}
