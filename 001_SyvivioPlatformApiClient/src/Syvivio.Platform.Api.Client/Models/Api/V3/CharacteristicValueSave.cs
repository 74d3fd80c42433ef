/*
 * An optional Id paired with a string value; OrderItemCreate.Characteristics carries a sequence of
 * these.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class CharacteristicValueSave
    {
        public Guid? Id { get; set; }

        public string Value { get; set; }
    }
}
