/*
 * Describes a supplier account with credentials, parameters and flags. IQwepSupplierBranch gives
 * the title and Guid of each entry in Branches.
 */
using System;

namespace Ralnevio.Interfaces.WebInterfaces
{
    public interface IQwepSupplier
    {
        string Title { get; set; }
        int QwepAccountId { get; set; }
        string BranchTitle { get; set; }
        string Site { get; set; }
        /// <summary>
        /// This is nullable, so a supplier record may carry no branch Uuid, unlike the required
        /// Uuid.
        /// </summary>
        Nullable<Guid> BranchUuid { get; set; }
        IQwepSupplierBranch[] Branches { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        string Parameters { get; set; }
        Nullable<Guid> SubSupplierUuid { get; set; }
        int BusinessAccountId { get; set; }
        bool IsEnabled { get; set; }
        bool IsValid { get; set; }
        Guid Uuid { get; set; }               
        string ErrorMessage { get; set; }
    }

    public interface IQwepSupplierBranch
    {
        string Title { get; set; }
        Guid Uuid { get; set; }
    }
}
