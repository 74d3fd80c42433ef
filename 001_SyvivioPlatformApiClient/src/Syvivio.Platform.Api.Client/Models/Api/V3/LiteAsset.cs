/*
 * A minimal asset reference made of id, name and its owning LiteAccount, embedded in OrderItem.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class LiteAsset
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public LiteAccount Account { get; set; }
    }
}
