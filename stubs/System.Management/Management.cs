// Stand-in for System.Management (Windows Management Instrumentation), which this platform lacks.
// It has only what Form1 calls. "select * from Win32_PnPEntity" lists the device names set in the
// environment variable PNP_ENTITIES, separated by ';', e.g. "USB-SERIAL CH340 (/tmp/ttyCH340)";
// any other query, or no setting, gives an empty list.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            ManagementObjectCollection objects = new ManagementObjectCollection();
            string names = Environment.GetEnvironmentVariable("PNP_ENTITIES");
            if (string.Equals(query.Trim(), "select * from Win32_PnPEntity", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(names))
            {
                foreach (string name in names.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    ManagementBaseObject entity = new ManagementBaseObject();
                    entity.Properties["Name"] = new PropertyData(name);
                    objects.Add(entity);
                }
            }
            return objects;
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : List<ManagementBaseObject>
    {
    }

    public class ManagementBaseObject
    {
        public Dictionary<string, PropertyData> Properties { get; } = new Dictionary<string, PropertyData>();
    }

    public class PropertyData
    {
        public PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
