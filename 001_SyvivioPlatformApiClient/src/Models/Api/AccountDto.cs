/*
 * Carries an account record as JSON, mapped with Newtonsoft.Json; the same shape is nested twice
 * in CreateSubscriptionRequest, once as the account and once as the billing account.
 */
using Newtonsoft.Json;
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class AccountDto
    {
        public int id { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        public string Job { get; set; }
        public string WebSite { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string TaxAuthority { get; set; }
        public string Description { get; set; }
        public string CorpEmail { get; set; }
        public string CompanyName { get; set; }
        public bool EnableOrdering { get; set; }
        public bool EnableReselling { get; set; }
        public bool AutoInvoiceNotificationEnabled { get; set; }
        public int ProrateBillingEnabled { get; set; }
        /// <summary>
        /// The JSON key named in this attribute differs from the property name, so reads and writes
        /// use that exact key; changing either string breaks the binding.
        /// </summary>
        [JsonProperty("CreaditLimitAmount")]
        public decimal CreditLimitAmount { get; set; }
        public bool UnlimitedCreditLimit { get; set; }
        public int PartialChargesInvoicing { get; set; }
        public int UseDebitInvoice { get; set; }
        public bool SeparateInvoicesEnabled { get; set; }
        public string LocationCode { get; set; }
        public bool IsTaxable { get; set; }
        public string VatNumber { get; set; }
        public int ValidVatNum { get; set; }
        public bool IsAffiliate { get; set; }
        /// <summary>
        /// Not nullable, so a missing currency leaves Guid.Empty rather than null.
        /// </summary>
        public Guid CurrencyId { get; set; }
        public bool IsBillingFrequencyEnabled { get; set; }
    }
}
