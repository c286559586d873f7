/*
 * Bindable model of one assignment, with vehicle, number, in and out times and its service usages.
 * State, ListViewHeight and IsExpanded keep their values in the base ObservableObject store
 * through GetVal and SetVal. The other properties are plain auto-properties. ItemColor and
 * Services are computed on every read from State and AssignmentServicesUsages.
 */
using System;
using System.Collections.Generic;
using Ralnevio.Interfaces.WebInterfaces.Models;
using Newtonsoft.Json;
using TriMobile.Common;
using TriMobile.Common.ExtensionMethods;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace TriMobile.Models
{
    public class AssignmentInfo : ObservableObject, IAssignmentInfo
    {
        public string RegisterNumber { get; set; }
        public string VehicleName { get; set; }
        public string Number { get; set; }

        public DateTime DateTimeOut { get; set; }
        public DateTime DateTimeIn { get; set; }
        public string HaulDistance { get; set; }
        public AssignmentStates State
        {
            get => GetVal<AssignmentStates>();
            set
            {
                SetVal(value);
                // ItemColor has no storage of its own and depends on State, so listeners are told
                // to re-read it each time State changes.
                RaisePropertyChanged(nameof(ItemColor));
            }
        }

        public Guid Uuid { get; set; }

        public Color ItemColor
        {
            get
            {
                // Scheduled is orange; any state not listed here shows white.
                switch (State)
                {
                    case AssignmentStates.Draft:
                        return Color.LightGray;
                    case AssignmentStates.Ready:
                        return Color.LightGreen;
                    case AssignmentStates.Processing:
                        return Color.LightBlue;
                    case AssignmentStates.Cancelled:
                        return Color.LightCoral;
                    case AssignmentStates.Scheduled:
                        return Color.Orange;
                    default:
                        return Color.White;
                }
            }
        }

        /// <summary>
        /// Holds the usages through their interface type. ServiceInfoConverter produces
        /// AssignmentServiceUsageInfo instances for this interface when it is used during
        /// deserialisation.
        /// </summary>
        public IAssignmentServiceUsageInfo[] AssignmentServicesUsages
        {
            get;
            set;
        }
        public double ListViewHeight
        {
            get => GetVal<double>();
            set
            {
                SetVal(value);
            }
        }
        /// <summary>
        /// Builds a new list on every read, so changes to the returned list do not flow back into
        /// AssignmentServicesUsages.
        /// </summary>
        public List<AssignmentServiceUsageInfo> Services
        {
            get
            {
                var list = new List<AssignmentServiceUsageInfo>();
                // A null array gives an empty list.
                AssignmentServicesUsages?.ForEach(asu =>
                {
                    // Each element is cast to the concrete class, so an
                    // IAssignmentServiceUsageInfo of any other type throws InvalidCastException.
                    list.Add((AssignmentServiceUsageInfo)asu);
                });
                return list;

            }
        }

        public List<string> TestList
        {
            get
            {
                return new List<string> { "asda", "asdsa" };
            }
        }

        public bool IsExpanded
        {
            get => GetVal<bool>();
            set => SetVal(value);
        }
    }
}
