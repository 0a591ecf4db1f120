/*
 * Serializable model that holds one string property, SNTP, and does no validation.
 */
using System;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
    [Serializable()]
    public class ConfigurationAtomSubItemSNTPFileModel
    {
        public String SNTP { get; set; }
    }
}
