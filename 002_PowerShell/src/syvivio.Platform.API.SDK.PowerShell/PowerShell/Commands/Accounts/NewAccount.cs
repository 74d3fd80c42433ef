/*
 * Implements the New-EvvimexAccount cmdlet, which creates an account through the API and writes
 * the new account's numeric id. Callers either pass a JSON document in Body, which is deserialized
 * straight into an AccountCreate, or pass individual parameters. CreateAccountObject copies those
 * parameters onto an AccountCreate: it converts "True"/"False" strings to booleans, maps enum-like
 * strings and ints through the Get…Enum helpers, and turns text values into ids through
 * AccountUtils lookups. ProcessRecord first builds a PSClient from the session's profile
 * variables, then sends the create request and waits for it. Lookup and validation problems are
 * written to output as text, and the account is still created without the affected field.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Management.Automation;
using System.Threading.Tasks;
using Syvivio.Platform.Api.Client.Models.Api;
using Syvivio.Platform.Api.Client.Models.Api.V3;
using Newtonsoft.Json;
using syvivio.Platform.API.SDK.PowerShell.Common;
using syvivio.Platform.API.SDK.PowerShell.Utilities;

namespace syvivio.Platform.API.SDK.PowerShell.PowerShell.Commands.Accounts
{
    /// <summary>
    /// <para type="synopsis">Creates an account.</para>
    /// <para type="description">The Cmdlet that accompanies the AccountCreate method.</para>
    /// </summary>
    /// <example>
    ///   <code>PS C:\> New-EvvimexAccount -Name "Accounting Account" -EnableOrdering "True"... </code>
    ///   <para>The above command will create an account with the provided details.</para>
    /// </example>
    [Cmdlet(VerbsCommon.New, "EvvimexAccount", HelpUri = "https://docs.example/powershell/#New-EvvimexAccount")]
    [OutputType(typeof(int))]
    public  class NewAccount : PSCmdlet
    {
        
        #region parameters

        /// <summary>
        /// The "body" parameter set takes only this JSON string and skips every per-field
        /// parameter, validation and lookup below. Under Json.NET's default settings, properties
        /// that don't map onto AccountCreate are ignored.
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ParameterSetName = "body", HelpMessage = "This request contains all the fields needed to create an account.")]
        public string Body { get; set; }

        /// <summary>
        /// The mandatory parameters of set "Account" carry positions 0 to 8. They can be passed
        /// unnamed in this order: Name, EnableOrdering, SeparateInvoicesEnabled, IsTaxable,
        /// CreditLimit, AutoInvoiceNotificationEnabled, NoteType, EnableReselling, IsBilling.
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ParameterSetName = "Account")]
        [ValidateNotNullOrEmpty]
        public string Name { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string Code { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string Phone { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string Fax { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string WebSite { get; set; }

        /// <summary>
        /// The pattern matches zero or more back-to-back addresses, each ending in a 2 to 20
        /// character alphanumeric label, so an empty string also passes.
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        [ValidatePattern(@"^([a-zA-Z0-9+_\-\.]+@([a-zA-Z0-9_\-]+\.)+[a-zA-Z0-9]{2,20})*$")]
        public string Email { get; set; }

        /// <summary>
        /// FolderId, Type, CountryCode and StateCode are ints whose default 0 means "not supplied",
        /// so an explicit 0 is never sent.
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public int FolderId { get; set; }

        /// <summary>
        /// Boolean-like options are strings limited to these four spellings. CreateAccountObject
        /// later turns them into bool with Convert.ToBoolean, which accepts them in any case.
        /// </summary>
        [Parameter(Mandatory = true, Position = 1, ParameterSetName = "Account", HelpMessage = "Ordering Enabled")]
        [ValidateNotNullOrEmpty]
        [ValidateSet("True","true","False","false")]
        public string EnableOrdering { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string BillToAccount { get; set; }

        [Parameter(Mandatory = true, Position = 2, ParameterSetName = "Account")]
        [ValidateNotNullOrEmpty]
        [ValidateSet("True","true","False","false")]
        public string SeparateInvoicesEnabled { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string Currency { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string TransactionCurrency { get; set; }

        [Parameter(Mandatory = true, Position = 3, ParameterSetName = "Account", HelpMessage = "Supports 'Taxable' alias.")]
        [ValidateNotNullOrEmpty]
        [ValidateSet("True","true","False","false")]
        [Alias("Taxable")]
        public string IsTaxable { get; set; }

        [Parameter(Mandatory = true, Position = 4, ParameterSetName = "Account")]
        [ValidateNotNullOrEmpty]
        public double CreditLimit { get; set; }

        /// <summary>
        /// When this is omitted, Convert.ToBoolean(null) returns false and the prorate block is
        /// skipped, so ProrateBillingDate and PartialChargesInvoicing are then ignored.
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        [ValidateSet("True","true","False","false")]
        public string ProrateBillingEnabled { get; set; }

        /// <summary>
        /// GetProrateBillingDayEnum maps each name here to the BillingDay member of the same name.
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        [ValidateSet("Disabled","FirstDayOfTheMonth","Day2","Day3","Day4","Day5","Day6","Day7","Day8","Day9","Day10","Day11","Day12","Day13","Day14","Day15","Day16","Day17","Day18","Day19","Day20","Day21","Day22","Day23","Day24","Day25","Day26","Day27","Day28","Day29","Day30","LastDayOfTheMonth","FirstOrderDay")]
        public string ProrateBillingDate { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account", HelpMessage = "Supports 'ProrateBillingPartialCharges' alias.")]
        [ValidateSet("OnOrderDay", "OnBillingDay")]
        [Alias("ProrateBillingPartialCharges")]
        public string PartialChargesInvoicing { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string PaymentMethod { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string RegistrationNumber { get; set; }

        [Parameter(Mandatory = true, Position = 5, ParameterSetName = "Account")]
        [ValidateNotNullOrEmpty]
        [ValidateSet("True","true","False","false")]
        public string AutoInvoiceNotificationEnabled { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string TradingName { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string BusinessActivity { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string TaxAuthority { get; set; }

        /// <summary>
        /// GetNoteTypeEnum maps 1 to AlwaysDisplays and 2 to DisplayOnDueInvoices.
        /// </summary>
        [Parameter(Mandatory = true, Position = 6, ParameterSetName = "Account")]
        [ValidateNotNullOrEmpty]
        [ValidateRange(1,2)]
        public int NoteType { get; set; }

        [Parameter(Mandatory = true, Position = 7, ParameterSetName = "Account")]
        [ValidateNotNullOrEmpty]
        [ValidateSet("True","true","False","false")]
        public string EnableReselling { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public int Type { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string Industry { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account", HelpMessage = "Supports 'LeadSource' alias.")]
        [Alias("LeadSource")]
        public string Source { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string AddressName { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string Address1 { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string Address2 { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string City { get; set; }

        /// <summary>
        /// A nonzero value is what makes CreateAccountObject build a billing address; without it
        /// the address parameters are not used.
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Account", HelpMessage = "Supports 'CountryId' alias.")]
        [Alias("CountryId")]
        public int CountryCode { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string PostCode { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account", HelpMessage = "Supports 'StateId' alias.")]
        [Alias("StateId")]
        public int StateCode { get; set; }

        /// <summary>
        /// Each entry has the form "id=value", for example "12=Blue", and
        /// CustomFieldsUtils.GetCustomFieldValueSaveList converts the array.
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        public string[] CustomFields { get; set; }

        [Parameter(Mandatory = false, ParameterSetName = "Account")]
        [ValidateSet("True","true","False","false")]
        public string IsAffiliate { get; set; }

        [Parameter(Mandatory = true, Position = 8, ParameterSetName = "Account", HelpMessage = "Supports 'IsBillingFrequency' alias.")]
        [ValidateNotNullOrEmpty]
        [ValidateSet("True","true","False","false")]
        [Alias("IsBillingFrequency")]
        public string IsBilling { get; set; }

        #endregion

        #region methods
        /// <summary>
        /// PowerShell calls this once per pipeline input record, so the client is rebuilt from the
        /// profile on every call.
        /// </summary>
        protected override void ProcessRecord()
        {
            // The PowerShell instance runs in the cmdlet's current runspace, and the using
            // declaration disposes it when ProcessRecord returns.
            using var currentSession = System.Management.Automation.PowerShell.Create(RunspaceMode.CurrentRunspace);
            // The PSClient constructor reads ConfigName and ConfigPath from this cmdlet's session
            // state and may already have written a message before returning.
            var client = new PSClient(currentSession, this);
            if (client.bssClient != null)
            {
                switch (ParameterSetName)
                {
                    case "Account":
                        // CreateAccountObject runs its lookups before the create request, so any
                        // "not found" messages appear in the output ahead of the id.
                        var account = CreateAccountObject(client.bssClient);
                        int accountId = 0;
                        // Task.Run(...).Wait() blocks the pipeline thread until the request
                        // completes. A failure inside CreateAccountV3 surfaces from Wait as an
                        // AggregateException and ends ProcessRecord rather than being handled
                        // here.
                        Task.Run(async () =>
                        {
                            accountId = (await client.bssClient.CreateAccountV3(account)).Id;
                        }).Wait();

                        // An id of 0 counts as no account created, and nothing is written for it.
                        if (accountId != 0)
                        {
                            WriteObject(accountId);
                        }
                        break;
                    case "body":
                        // A malformed Body makes Json.NET throw a JsonException before any request
                        // is sent.
                        var accountBody = CreateAccountObjectFromBody();
                        int accountIdFromBody = 0;
                        Task.Run(async () =>
                        {
                            accountIdFromBody = (await client.bssClient.CreateAccountV3(accountBody)).Id;
                        }).Wait();

                        if (accountIdFromBody != 0)
                        {
                            WriteObject(accountIdFromBody);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Reached when the profile variables were missing or the profile was empty or
                // incomplete. In the last two cases PSClient has already written its own message.
                WriteObject("The BSS client did not initialize properly!");
            }
        }

        private AccountCreate CreateAccountObjectFromBody()
        {
            // Deserialization uses Json.NET's default settings, with no converters or naming
            // policy supplied.
            return JsonConvert.DeserializeObject<AccountCreate>(Body);
        }

        /// <summary>
        /// Copies the required fields unconditionally, then each optional one only when it was
        /// supplied (non-null, or nonzero for ints), so unset fields keep AccountCreate's defaults.
        /// Lookups call the API through bssClient, and each miss writes a message but does not stop
        /// the object from being returned.
        /// </summary>
        private AccountCreate CreateAccountObject(Syvivio.Platform.Api.Client.Abstractions.IBssClient bssClient)
        {
            AccountCreate account = new AccountCreate();


            account.Name = Name;
            // ValidateSet has limited these values to true/false spellings, so Convert.ToBoolean
            // won't throw here.
            account.OrderingEnabled = Convert.ToBoolean(EnableOrdering);
            account.SeparateInvoices = Convert.ToBoolean(SeparateInvoicesEnabled);
            account.Taxable = Convert.ToBoolean(IsTaxable);
            account.CreditLimit = CreditLimit;
            account.AutoInvoiceNotification = Convert.ToBoolean(AutoInvoiceNotificationEnabled);
            account.NoteType = GetNoteTypeEnum();
            account.ResellingEnabled = Convert.ToBoolean(EnableReselling);


            if (Code != null)
            {
                account.Code = Code;
            }

            if (Phone != null)
            {
                account.Phone = Phone;
            }

            if (Fax != null)
            {
                account.Fax = Fax;
            }

            if (WebSite != null)
            {
                account.Website = WebSite;
            }

            if (Email != null)
            {
                account.Email = Email;
            }

            if (FolderId != 0)
            {
                account.FolderId = FolderId;
            }

            if (BillToAccount != null)
            {
                // GetBillToAccountId looks up the given text through the API. A result of 0 or
                // less counts as not found, and BillToAccountId is left unset.
                var accountId = AccountUtils.GetBillToAccountId(bssClient, BillToAccount);
                if (accountId > 0)
                {
                    account.BillToAccountId = accountId;
                }
                else
                {
                    WriteObject("BillToAccountId not found.");
                }
            }

            if (Currency != null)
            {
                account.Currency = Currency;
            }

            if (TransactionCurrency != null)
            {
                account.TransactionCurrency = TransactionCurrency;
            }

            // ProrateBilling is set only when ProrateBillingDate and PartialChargesInvoicing are
            // both given. Any other combination writes which value is missing and leaves
            // ProrateBilling unset.
            if (Convert.ToBoolean(ProrateBillingEnabled))
            {
                if (ProrateBillingDate != null && PartialChargesInvoicing != null)
                {
                    var prorateBilling = new ProrateBilling();
                    prorateBilling.Day = GetProrateBillingDayEnum();
                    prorateBilling.PartialCharges = GetProrateBillingDayPartialChargesEnum();
                    account.ProrateBilling = prorateBilling;
                }
                else if (ProrateBillingDate != null && PartialChargesInvoicing == null)
                {
                    WriteObject("While 'ProrateBillingEnabled' was set to true, you did not provide a value for the 'PartialChargesInvoicing' parameter.");
                }   
                else if (ProrateBillingDate == null && PartialChargesInvoicing != null)
                {
                    WriteObject("While 'ProrateBillingEnabled' was set to true, you did not provide a value for the 'ProrateBillingDate' parameter.");
                }   
                else 
                {
                    WriteObject("While 'ProrateBillingEnabled' was set to true, you did not provide values for the 'ProrateBillingDate' and 'ProrateBillingPartialCharges' parameters.");
                }
            }

            if (PaymentMethod != null)
            {
                var paymentMethodId = AccountUtils.GetPaymentMethodId(bssClient, PaymentMethod);
                // Payment-method lookups signal "not found" with Guid.Empty, while the other
                // lookups use ids of 0 or less.
                if (paymentMethodId != Guid.Empty)
                {
                    account.PaymentMethodId = paymentMethodId;
                }
                else
                {
                    WriteObject("PaymentMethod not found.");
                }
            }

            if (RegistrationNumber != null)
            {
                account.RegistrationNumber = RegistrationNumber;
            }

            if (TradingName != null)
            {
                account.TradingName = TradingName;
            }

            if (BusinessActivity != null)
            {
                account.BusinessActivity = BusinessActivity;
            }

            if (TaxAuthority != null)
            {
                // The tax authority, industry and lead source lookups below all follow the same
                // rule: a positive id is assigned, anything else writes a message and leaves the
                // field unset.
                var taxAuthorityId = AccountUtils.GetTaxAuthorityId(bssClient, TaxAuthority);
                if (taxAuthorityId > 0)
                {
                    account.TaxAuthorityId = taxAuthorityId;
                }
                else
                {
                    WriteObject("TaxAuthority not found.");
                }

            }

            // Type is sent as a raw TypeId with no lookup or range check.
            if (Type != 0)
            {
                account.TypeId = Type;
            }

            if (Industry != null)
            {
                var industryId = AccountUtils.GetIndustryId(bssClient, Industry);
                if (industryId > 0)
                {
                    account.IndustryId = industryId;
                }
                else
                {
                    WriteObject("Industry not found.");
                }
            }

            if (Source != null)
            {
                var leadSourceId = AccountUtils.GetLeadSourceId(bssClient, Source);
                if (leadSourceId > 0)
                {
                    account.LeadSourceId = leadSourceId;
                }
                else
                {
                    WriteObject("Lead source not found.");
                }
            }

            // Address parameters supplied without a nonzero CountryCode are dropped; for example,
            // -City "Springfield" alone adds no billing address.
            if (CountryCode != 0)
            {
                account.BillingAddress = GetAccountCreateBillingAddressObject();
            }

            if (CustomFields != null)
            {
                account.CustomFields = CustomFieldsUtils.GetCustomFieldValueSaveList(CustomFields);
            }

            // IsAffiliate is assigned only when true, so "False" and an omitted value both leave
            // AccountCreate's default.
            if (Convert.ToBoolean(IsAffiliate))
            {
                account.IsAffiliate = Convert.ToBoolean(IsAffiliate);
            }
            return account;
        }

        /// <summary>
        /// NoteType has passed ValidateRange(1,2) in the "Account" set, so the default branch
        /// simply repeats case 1.
        /// </summary>
        private NoteType GetNoteTypeEnum()
        {
            var noteType = new NoteType();
            switch (NoteType)
            {
                case 1:
                    noteType = Syvivio.Platform.Api.Client.Models.Api.V3.NoteType.AlwaysDisplays;
                    break;
                case 2:
                    noteType = Syvivio.Platform.Api.Client.Models.Api.V3.NoteType.DisplayOnDueInvoices;
                    break;
                default:
                    noteType = Syvivio.Platform.Api.Client.Models.Api.V3.NoteType.AlwaysDisplays;
                    break;
            }
            return noteType;
        }
        private BillingDay GetProrateBillingDayEnum()
        {
            var billingDay = new BillingDay();
            // Any string that matches no case here falls back to FirstDayOfTheMonth.
            switch (ProrateBillingDate)
            {
                case "Disabled":
                    billingDay = BillingDay.Disabled;
                    break;
                case "FirstDayOfTheMonth":
                    billingDay = BillingDay.FirstDayOfTheMonth;
                    break;
                case "Day2":
                    billingDay = BillingDay.Day2;
                    break;
                case "Day3":
                    billingDay = BillingDay.Day3;
                    break;
                case "Day4":
                    billingDay = BillingDay.Day4;
                    break;
                case "Day5":
                    billingDay = BillingDay.Day5;
                    break;
                case "Day6":
                    billingDay = BillingDay.Day6;
                    break;
                case "Day7":
                    billingDay = BillingDay.Day7;
                    break;
                case "Day8":
                    billingDay = BillingDay.Day8;
                    break;
                case "Day9":
                    billingDay = BillingDay.Day9;
                    break;
                case "Day10":
                    billingDay = BillingDay.Day10;
                    break;
                case "Day11":
                    billingDay = BillingDay.Day11;
                    break;
                case "Day12":
                    billingDay = BillingDay.Day12;
                    break;
                case "Day13":
                    billingDay = BillingDay.Day13;
                    break;
                case "Day14":
                    billingDay = BillingDay.Day14;
                    break;
                case "Day15":
                    billingDay = BillingDay.Day15;
                    break;
                case "Day16":
                    billingDay = BillingDay.Day16;
                    break;
                case "Day17":
                    billingDay = BillingDay.Day17;
                    break;
                case "Day18":
                    billingDay = BillingDay.Day18;
                    break;
                case "Day19":
                    billingDay = BillingDay.Day19;
                    break;
                case "Day20":
                    billingDay = BillingDay.Day20;
                    break;
                case "Day21":
                    billingDay = BillingDay.Day21;
                    break;
                case "Day22":
                    billingDay = BillingDay.Day22;
                    break;
                case "Day23":
                    billingDay = BillingDay.Day23;
                    break;
                case "Day24":
                    billingDay = BillingDay.Day24;
                    break;
                case "Day25":
                    billingDay = BillingDay.Day25;
                    break;
                case "Day26":
                    billingDay = BillingDay.Day26;
                    break;
                case "Day27":
                    billingDay = BillingDay.Day27;
                    break;
                case "Day28":
                    billingDay = BillingDay.Day28;
                    break;
                case "Day29":
                    billingDay = BillingDay.Day29;
                    break;
                case "Day30":
                    billingDay = BillingDay.Day30;
                    break;
                case "LastDayOfTheMonth":
                    billingDay = BillingDay.LastDayOfTheMonth;
                    break;
                case "FirstOrderDay":
                    billingDay = BillingDay.FirstOrderDay;
                    break;
                default:
                    billingDay = BillingDay.FirstDayOfTheMonth;
                    break;
            }
            return billingDay;
        }
        private PartialCharges GetProrateBillingDayPartialChargesEnum()
        {
            var partialCharges = new PartialCharges();
            // An unmatched value falls back to OnBillingDay, the same result as an explicit
            // "OnBillingDay".
            switch (PartialChargesInvoicing)
            {
                case "OnOrderDay":
                    partialCharges = PartialCharges.OnOrderDay;
                    break;
                case "OnBillingDay":
                    partialCharges = PartialCharges.OnBillingDay;
                    break;
                default:
                    partialCharges = PartialCharges.OnBillingDay;
                    break;
            }
            return partialCharges;
        }

        /// <summary>
        /// Always sets CountryId. Other address parts are copied only when non-null, and StateId
        /// only when StateCode is nonzero.
        /// </summary>
        private AccountCreateBillingAddress GetAccountCreateBillingAddressObject()
        {
            var billingAddress = new AccountCreateBillingAddress();

            billingAddress.CountryId = CountryCode;

            if(AddressName != null)
            {
                billingAddress.Name = AddressName;
            }

            if(Address1 != null)
            {
                billingAddress.Address = Address1;
            }

            if(Address2 != null)
            {
                billingAddress.Address2 = Address2;
            }

            if(City != null)
            {
                billingAddress.City = City;
            }

            if(PostCode != null)
            {
                billingAddress.PostCode = PostCode;
            }

            if(StateCode != 0)
            {
                billingAddress.StateId = StateCode;
            }

            return billingAddress;
        }

        /// <summary>
        /// Splits each entry at its first '='. For example, "12=Blue" gives Id 12 and Value "Blue",
        /// and "7=a=b" gives Id 7 and Value "a=b".
        /// </summary>
        private List<CustomFieldValueSave> GetCustomFields()
        {
            var customFields = new List<CustomFieldValueSave>();

            var delimiter = '=';
            for (int i = 0; i < CustomFields.Length; i++)
            {
                // Null entries in the array are skipped rather than producing an empty custom
                // field.
                if (CustomFields[i] != null)
                {
                    var customField = new CustomFieldValueSave();
                    // An entry with no '=' makes IndexOf return -1, and Substring(0, -1) then
                    // throws ArgumentOutOfRangeException. A non-numeric id makes Int32.Parse throw
                    // FormatException.
                    var splitIndex = CustomFields[i].IndexOf(delimiter);
                    var customFieldId = CustomFields[i].Substring(0, splitIndex);
                    var customFieldValue = CustomFields[i].Substring(splitIndex + 1);
                    customField.Id = Int32.Parse(customFieldId);
                    customField.Value = customFieldValue;
                    customFields.Add(customField);
                }
            }
            return customFields;
        }
        #endregion
    }
}
