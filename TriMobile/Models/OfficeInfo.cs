/*
 * Bindable office record. Name, Address, Guid and Parent are plain properties. IsConnected,
 * IsDefault and LastAccess keep their values in the base ObservableObject store through GetVal and
 * SetVal.
 */
using System;
using Ralnevio.Interfaces.WebInterfaces.Models;
using TriMobile.Common;

namespace TriMobile.Models
{
    public class OfficeInfo : ObservableObject, ITriMobileOfficeInfo
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public bool IsConnected
        {
            get => GetVal<bool>();
            set => SetVal(value);
        }
        public Guid Guid { get; set; }
        public bool IsDefault
        {
            get => GetVal<bool>();
            set => SetVal(value);
        }

        public DateTime LastAccess
        {
            get => GetVal<DateTime>();
            set => SetVal(value);
        }

        public ObservableObject Parent { get; set; }
    }
}
