/*
 * Bindable model of one service inside an assignment. State drives two derived values, IsPaused
 * and ItemColor. IsExpanded, IsPauseRequested and State keep their values in the base
 * ObservableObject store.
 */
using System;
using Ralnevio.Interfaces.WebInterfaces.Models;
using TriMobile.Common;
using Xamarin.Forms;

namespace TriMobile.Models
{
    public class AssignmentServiceUsageInfo : ObservableObject, IAssignmentServiceUsageInfo
    {
        public string ServiceName { get; set; }
        public bool IsExpanded
        {
            get => GetVal<bool>();
            set => SetVal(value);
        }
        public bool IsPauseRequested
        {
            get => GetVal<bool>();
            set => SetVal(value);
        }
        public Guid Uuid { get; set; }
        public AssignmentServiceUsageState State
        {
            get => GetVal<AssignmentServiceUsageState>();
            set
            {
                SetVal(value);
                RaisePropertyChanged(nameof(ItemColor));
                // Both IsPaused and ItemColor are computed from State, so each is announced when
                // State changes.
                RaisePropertyChanged(nameof(IsPaused));
            }
        }

        /// <summary>
        /// Paused means the state's enum name contains "Waiting", the same test
        /// IsStateWaitingConverter applies.
        /// </summary>
        public bool IsPaused => State.ToString().Contains("Waiting");

        public Color ItemColor
        {
            get
            {
                // Executed and Processing keep their colours even when the name test would mark them
                // paused.
                switch (State)
                {
                    case AssignmentServiceUsageState.Executed:
                        return Color.LightGray;
                    case AssignmentServiceUsageState.Processing:
                        return Color.AliceBlue;
                    default:
                        // Every other state is white unless it counts as paused, in which case it
                        // is light yellow.
                        return !IsPaused ? Color.White : Color.LightYellow;
                }
            }
        }
    }
}
