/*
 * Models for grouped custom fields: CustomFieldProduct pairs a V3 group with GroupField entries,
 * while CustomFieldsByGroupingDto pairs a CustomFieldGroupDto with CustomFieldDto entries, each
 * holding id and value pairs.
 */
using Syvivio.Platform.Api.Client.Models.Api.V3;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class CustomFieldProduct
    {
        public ValuesInt group { get; set; }
        public List<GroupField> groupFields { get; set; }
    }

    public class CustomFieldsByGroupingDto
    {
        public CustomFieldGroupDto Group { get; set; }
        public List<CustomFieldDto> GroupFields { get; set; }
    }

    public class CustomFieldGroupDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class CustomFieldDto
    {
        /// <summary>
        /// Starts Values as an empty list, so a field built in code or read from JSON without a
        /// values key can be enumerated without a null check.
        /// </summary>
        public CustomFieldDto()
        {
            Values = new List<CustomFieldValueDto>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string ApiField { get; set; }
        public List<CustomFieldValueDto> Values { get; set; }
    }

    public class CustomFieldValueDto
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
