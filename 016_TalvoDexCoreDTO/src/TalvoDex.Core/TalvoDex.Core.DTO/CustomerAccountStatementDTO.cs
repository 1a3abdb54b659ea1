/*
 * Flat row of a customer account statement. It holds company header data, customer identity and
 * contact details, invoice dates, seven numbered balance groups, credit totals, sales-force
 * assignment and report metadata. Every property is a plain auto-property, so missing values
 * arrive as null strings, zero numbers or DateTime.MinValue.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerAccountStatementDTO
    {
        /// <summary>
        /// Balance01 to Balance07 are amounts. Each number N also has a BalanceNNDays decimal and a
        /// BalanceNNHeader string further down, so the three members that share a number go
        /// together when a group is added or removed.
        /// </summary>
        public decimal Balance01 { get; set; }
        public decimal Balance02 { get; set; }
        public decimal Balance03 { get; set; }
        public decimal Balance04 { get; set; }
        public decimal Balance05 { get; set; }
        public decimal Balance06 { get; set; }
        public decimal Balance07 { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyCoRegNum { get; set; }
        public string CompanyName { get; set; }
        public string CompanyPhone { get; set; }
        public string AccountNum { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Duedate and TransDate are non-nullable DateTime values, so an absent date cannot be told
        /// apart from DateTime.MinValue.
        /// </summary>
        public DateTime Duedate { get; set; }
        public string Invoice { get; set; }
        public DateTime TransDate { get; set; }
        public string AgingBucketDesc { get; set; }
        public decimal Balance01Days { get; set; }
        public string Balance01Header { get; set; }
        public decimal Balance02Days { get; set; }
        public string Balance02Header { get; set; }
        public decimal Balance03Days { get; set; }
        public string Balance03Header { get; set; }
        public decimal Balance04Days { get; set; }
        public string Balance04Header { get; set; }
        public decimal Balance05Days { get; set; }
        public string Balance05Header { get; set; }
        public decimal Balance06Days { get; set; }
        public string Balance06Header { get; set; }
        public decimal Balance07Days { get; set; }
        public string Balance07Header { get; set; }
        public string County { get; set; }
        public string CountyDesc { get; set; }
        public string CurrentUser { get; set; }
        /// <summary>
        /// CheckAmount, AssignedCredit, TotalCredit, TaxIVA, Total and SumTotal are decimals, so
        /// they avoid binary floating-point rounding.
        /// </summary>
        public decimal CheckAmount { get; set; }
        public string ClassificationDesc { get; set; }
        public string DocumentType { get; set; }
        public string GroupDesc { get; set; }
        public decimal AssignedCredit { get; set; }
        public string IdentificationNumber { get; set; }
        public string NameAlias { get; set; }
        public string PaymTerm { get; set; }
        public string Phone { get; set; }
        public decimal TotalCredit { get; set; }
        /// <summary>
        /// AdvisorId and WorkerSalesResponsible are long ids, and each is paired with a name
        /// string.
        /// </summary>
        public long AdvisorId { get; set; }
        public string AdvisorName { get; set; }
        /// <summary>
        /// DaysToday, Outdate and Ctoinserted are ints, unlike the decimal day counts in the
        /// balance groups.
        /// </summary>
        public int DaysToday { get; set; }
        public int Outdate { get; set; }
        public string SalesZone { get; set; }
        public string SalesZoneName { get; set; }
        public string Voucher { get; set; }
        public string DistrictName { get; set; }
        public string PaymentStateDesc { get; set; }
        public string ReportFilters { get; set; }
        public string SalesDistrictId { get; set; }
        public string SalesPoolDesc { get; set; }
        public string SegmentDesc { get; set; }
        public string SubSegmentDesc { get; set; }
        public decimal TaxIVA { get; set; }
        public decimal Total { get; set; }
        public long WorkerSalesResponsible { get; set; }
        public string WorkerSalesResponsibleName { get; set; }
        public string PersonnelNumber { get; set; }
        public int Ctoinserted { get; set; }
        public decimal SumTotal { get; set; }
        public string Url { get; set; }
    }
}
