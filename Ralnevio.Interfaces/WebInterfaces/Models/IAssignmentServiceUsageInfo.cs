/*
 * Describes one service usage within an assignment: its name, state, expansion flag and Uuid.
 */
using System;

namespace Ralnevio.Interfaces.WebInterfaces.Models
{
    public interface IAssignmentServiceUsageInfo
    {
        string ServiceName { get; set; }
        AssignmentServiceUsageState State { get; set; }
        bool IsExpanded { get; set; }
        Guid Uuid { get; set; }
    }

    public enum AssignmentServiceUsageState
    {
        /// <summary>
        /// The values are explicit and grouped: 1 to 14 for work states, 50 to 58 for
        /// recommendations and 100 to 105 for guarantee work. No member is 0, so an unset field
        /// holds a value no member names.
        /// </summary>
        Scheduled = 1, Processing = 2, Executed = 3, Cancelled = 4, Rejected = 5, PartsWaiting = 6, ConfirmWaiting = 7, QualityChecked = 8, Guaranteed = 9, TechInfoWaiting = 10, AnotherMechanicWaiting = 11, SmokeBreakWaiting = 12, BreakWaiting = 13, OtherReasonWaiting = 14, RecommendLow = 50, RecommendMedium = 51, RecommendHign = 52, RecommendRejected = 53, RecommendExecuted = 54, RecommendDoneOutside = 55, RecommendBeforeCheck = 56, RecommendNotApplicable = 57, RecommendOk = 58, GuaranteeScheduled = 100, GuaranteeProcessing = 101, GuaranteeExecuted = 102, GuaranteePartsWaiting = 103, GuaranteeQualityChecked = 104, GuaranteeOverGuarantee = 105
    }
}
