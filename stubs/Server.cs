// Stand-in for the server half of the domain-services framework (System.ServiceModel.DomainServices.Server):
// a DomainService runs a query, an invoke or a change set for the host.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel.DomainServices.Client;

namespace System.ServiceModel.DomainServices.Server
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class InvokeAttribute : Attribute
    {
        public bool HasSideEffects { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class IncludeAttribute : Attribute
    {
        public IncludeAttribute(string path, string memberName)
        {
            Path = path;
            MemberName = memberName;
        }

        public string Path { get; private set; }

        public string MemberName { get; private set; }
    }

    public sealed class ChangeSet
    {
        internal readonly List<Entry> Entries = new List<Entry>();

        public T GetOriginal<T>(T clientEntity) where T : class
        {
            return (T)Entries.First(e => e.Entity == clientEntity).Original;
        }

        internal sealed class Entry
        {
            internal object Id, Entity, Original;
            internal MethodInfo Method;
        }
    }

    public abstract class DomainService : IDisposable
    {
        protected ChangeSet ChangeSet { get; private set; }

        // The caller's user, as the host saw it.
        protected IPrincipal ServiceUser { get; private set; }

        public void Initialize(IPrincipal user)
        {
            ServiceUser = user;
        }

        // Runs an operation for the host: answers {RootResults, TotalCount} for a query, {ReturnValue} for an invoke,
        // and the stored entities for SubmitChanges.
        public object Execute(string operation, IDictionary<string, object> parameters)
        {
            if (operation == "SubmitChanges")
            {
                return Submit((IEnumerable)parameters["changeSet"]);
            }
            MethodInfo method = GetType().GetMethod(operation);
            bool invoke = method != null && method.IsDefined(typeof(InvokeAttribute));
            if (method == null || method.DeclaringType.IsAssignableFrom(typeof(DomainService)) || (method.ReturnType == typeof(void) && !invoke))
            {
                throw new InvalidOperationException("The service has no operation " + operation + ".");
            }
            ParameterInfo[] declared = method.GetParameters();
            var values = new object[declared.Length];
            var errors = new List<ValidationResult>();
            for (int i = 0; i < declared.Length; i++)
            {
                object value;
                parameters.TryGetValue(declared[i].Name, out value);
                values[i] = Wire.Convert(value, declared[i].ParameterType);
                Validator.TryValidateValue(values[i], new ValidationContext(this) { MemberName = declared[i].Name }, errors,
                    declared[i].GetCustomAttributes<ValidationAttribute>());
                if (values[i] != null && !Wire.IsSimple(declared[i].ParameterType))
                {
                    Validator.TryValidateObject(values[i], new ValidationContext(values[i]), errors, true);
                }
            }
            if (errors.Count > 0)
            {
                throw new DomainOperationException(string.Join(" ", errors.Select(e => e.ErrorMessage)), errors);
            }
            // No authorization attributes such as RequiresAuthentication are checked before the
            // method runs, unlike the real DomainService.
            object result = method.Invoke(this, values);
            if (invoke)
            {
                return new Dictionary<string, object> { { "ReturnValue", result } };
            }
            IEnumerable items = result as IEnumerable ?? (result == null ? new object[0] : new[] { result });
            List<Dictionary<string, object>> rows = items.Cast<object>().Select(Wire.ToDictionary).ToList();
            return new Dictionary<string, object> { { "RootResults", rows }, { "TotalCount", rows.Count } };
        }

        // Runs each entry's Insert, Update or Delete method, then persists them all.
        private object Submit(IEnumerable entries)
        {
            ChangeSet = new ChangeSet();
            foreach (IDictionary<string, object> entry in entries)
            {
                string operation = (string)entry["Operation"];
                // Operations are found only by an Insert, Update or Delete name prefix; the real
                // framework also honors the [Insert], [Update] and [Delete] attributes.
                MethodInfo method = GetType().GetMethods().First(m => m.Name.StartsWith(operation, StringComparison.Ordinal)
                    && m.ReturnType == typeof(void) && m.GetParameters().Length == 1);
                Type type = method.GetParameters()[0].ParameterType;
                object original;
                entry.TryGetValue("OriginalEntity", out original);
                ChangeSet.Entries.Add(new ChangeSet.Entry
                {
                    Id = entry["Id"], Method = method,
                    Entity = Wire.Convert(entry["Entity"], type), Original = Wire.Convert(original, type)
                });
            }
            // Entities are neither authorized nor validated before their methods run, unlike the
            // real Submit, which does both first.
            foreach (ChangeSet.Entry entry in ChangeSet.Entries)
            {
                entry.Method.Invoke(this, new[] { entry.Entity });
            }
            PersistChangeSet();
            return ChangeSet.Entries.Select(e => new Dictionary<string, object> { { "Id", e.Id }, { "Entity", Wire.ToDictionary(e.Entity) } }).ToList();
        }

        protected virtual bool PersistChangeSet()
        {
            return true;
        }

        public virtual void Dispose()
        {
        }
    }
}
