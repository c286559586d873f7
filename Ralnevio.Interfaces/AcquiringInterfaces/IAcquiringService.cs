/*
 * Defines the contract for driving a card payment terminal and the types that describe its
 * transactions. Each terminal operation returns a string. The numeric and text outcome of the
 * latest call is read back through LastResultCode and LastResultDescription. Confirm returns the
 * RRN and invoice number through out parameters, and Refund and Void later take these to identify
 * a transaction. LastTransactionInfo and GetAllSettlementTransactions hand back records shaped by
 * ITransactionInfo.
 */
using System;

namespace Ralnevio.Interfaces.AcquiringInterfaces
{
    public interface IAcquiringService
    {
        string CurrencyCode { get; set; }
        string Connect(int comPortNumber);
        /// <summary>
        /// Callers that omit the argument get the fast check, since fast defaults to true.
        /// </summary>
        string CheckAcquiringConnection(bool fast=true);
        string GetState();
        int LastResultCode { get;}
        string LastResultDescription { get; }
        string Purchase(double sumToPay);
        string Confirm(out string rrn,out uint invoiceNum);
        string Cancel();
        string Refund(double sumToRefund, string rrn);
        string Void(uint invoiceNum);
        ITransactionInfo LastTransactionInfo { get; }
        string IdentyfyCard();
        string Settlement();
        string PrintLastSettleCopy();
        string PrintBatchTotals();
        string PrintBatchJournal();
        string AcquiringTerminalInfo { get; }
        string GetAllSettlementTransactions(out System.Collections.Generic.List<ITransactionInfo> transactions);
        string CashierMenu();
    }

    /// <summary>
    /// Undefined is the first member, so it is the value 0 that an unset EntryModes field holds.
    /// </summary>
    public enum EntryModes
    {
        Undefined,
        MagneticStripeCard,
        EmvChipCard,
        ContactlessChipCard,
        ContactlessStripeCard,
        Fallback,
        Manual
    }

    /// <summary>
    /// Every member is get-only, so callers read a transaction record through this interface with
    /// no way to change it.
    /// </summary>
    public interface ITransactionInfo
    {
        int OperationCode { get; }
        string CardNumber { get; }
        DateTime TransactionDateTime { get; }
        string TerminalId { get; }
        string MerchantId { get; }
        string AuthCode { get; }
        double Amount { get; }
		double Discount { get; }
        TransactionTypes TransactionType { get; }
        EntryModes EntryMode { get; }
        string EmvAid { get; }
        DateTime ExpirationDate { get; }
        string CardHolder { get; }
        string IssuerName { get; }
        uint InvoiceNumber { get; }
        uint CompletionInvoiceNumber { get; }
        string Rrn { get; }
        bool IsNeededSignatureVerification { get; }
        string Track3 { get; }
        string AdditionalData { get; }
        string TerminalInfo { get; }
        string DiscountName { get; }
        string DiscountAttribute { get; }
        string EcrData { get; }
        TransactionStatuses TransactionStatus { get; }
        string Currency { get; }
        uint TransactionBatchNumber { get; }
        string Rnk { get; }
        string CurrencyCode { get; }
    }

    /// <summary>
    /// Undefined comes first here too, so it is the default value.
    /// </summary>
    public enum TransactionStatuses
    {
        Undefined,
        Approved,
        Declined,
        Reversed,
        Canceled
    }

    public enum TransactionTypes
    {
        Undefined,
        Purchase,
        Refund,
        Void
    }
}
