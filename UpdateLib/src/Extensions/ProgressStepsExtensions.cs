using CommonLib.Models.Updates.Enums;
using UpdateLib.Models.Enums;
using UpdateLib.Resources;

namespace UpdateLib.Extensions
{
    public static class ProgressStepsExtensions
    {
        /// <summary>
        /// The text the progress displays show for the step.
        /// </summary>
        public static string ToResource(this ProgressSteps step) => step switch
        {
            ProgressSteps.Download => strings.Downloading,
            ProgressSteps.Install => strings.Installing,
            _ => strings.Cancelling
        };

        /// <summary>
        /// The monitor's state for the step: downloading and installing show their progress, a
        /// cancel shows the running bar.
        /// </summary>
        public static UpdateMonitorState ToUpdateMonitorState(this ProgressSteps step) => step switch
        {
            ProgressSteps.Download => UpdateMonitorState.Downloading,
            ProgressSteps.Install => UpdateMonitorState.Installing,
            _ => UpdateMonitorState.Processing
        };
    }
}
