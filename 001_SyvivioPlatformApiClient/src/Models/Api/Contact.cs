/*
 * Carries one contact: a numeric id, an optional owning account, names, role, email and phone
 * numbers, nullable primary and bill-to flags, an optional lead source, a StorefrontUser and
 * custom field groups, tagged with an Include attribute named customFields.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Contact
    {
        public int Id { get; set; }
        public int? AccountId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyRole { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string MobilePhone { get; set; }
        public string Fax { get; set; }
        public bool? IsPrimary { get; set; }
        public bool? IsBillTo { get; set; }
        public int? LeadSourceId { get; set; }
        public StorefrontUser StorefrontUser { get; set; }
        [Include("customFields")]
        public IEnumerable<CustomFieldsByGroupingDto> CustomFields { get; set; }
    }
}
