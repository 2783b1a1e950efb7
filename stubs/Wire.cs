// Stand-in: the wire shared by the two halves of the domain-services stand-in (JSON through JavaScriptSerializer).
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.ServiceModel.DomainServices.Server;
using System.Web.Script.Serialization;

namespace System.ServiceModel.DomainServices
{
    internal static class Wire
    {
        internal static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();

        internal static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || typeof(IEnumerable<string>).IsAssignableFrom(type);
        }

        // Parsed JSON (dictionaries, arrays, values) as an object of the given type.
        internal static object Convert(object value, Type type)
        {
            return value == null ? null : Serializer.Deserialize(Serializer.Serialize(value), type);
        }

        // An entity on the wire: its public simple properties, less the store's own bookkeeping,
        // plus the members that [Include(path, memberName)] on its metadata class projects.
        internal static Dictionary<string, object> ToDictionary(object entity)
        {
            var values = new Dictionary<string, object>();
            foreach (PropertyInfo property in entity.GetType().GetProperties())
            {
                if (property.GetIndexParameters().Length == 0 && IsSimple(property.PropertyType)
                    && property.DeclaringType.Assembly.GetName().Name != "EntityFramework")
                {
                    values[property.Name] = property.GetValue(entity);
                }
            }
            var metadata = entity.GetType().GetCustomAttribute<MetadataTypeAttribute>();
            if (metadata != null)
            {
                foreach (PropertyInfo member in metadata.MetadataClassType.GetProperties())
                {
                    foreach (IncludeAttribute include in member.GetCustomAttributes<IncludeAttribute>())
                    {
                        object value = entity.GetType().GetProperty(member.Name).GetValue(entity);
                        foreach (string step in include.Path.Split('.'))
                        {
                            value = value == null ? null : value.GetType().GetProperty(step).GetValue(value);
                        }
                        values[include.MemberName] = value;
                    }
                }
            }
            return values;
        }
    }
}
