/*
 * The synchronization state of a product type: status, comments, external id, and the product type
 * as an id and name. Status carries no StringEnumConverter attribute.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class ProductTypeSynchronizationInfo
    {
        public SynchronizationStatus Status { get; set; }

        public string Comments { get; set; }

        public string ExternalId { get; set; }

        public SynchronizationProductType ProductType { get; set; }
    }

    public class SynchronizationProductType
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
