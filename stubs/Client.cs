// Stand-in for the client half of the domain-services framework (System.ServiceModel.DomainServices.Client): what the
// generated contexts call, plus Load and SubmitChanges. Operations run synchronously: each is complete when it returns.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel.Web;

namespace System.ComponentModel.DataAnnotations
{
    // Marks the members whose original values go back to the server with an update or a delete.
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }
}

namespace System.ServiceModel.DomainServices.Client
{
    [Flags]
    public enum EntitySetOperations
    {
        None = 0, Add = 1, Edit = 2, Remove = 4, All = Add | Edit | Remove
    }

    public abstract class Entity : INotifyPropertyChanged
    {
        internal EntityContainer Container;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual object GetIdentity()
        {
            return null;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // Nothing is recorded before a change: SubmitChanges compares the entity with its set's snapshot.
        protected void RaiseDataMemberChanging(string propertyName)
        {
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        protected void ValidateProperty(string propertyName, object value)
        {
            Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });
        }
    }

    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> _entitySets = new Dictionary<Type, EntitySet>();

        internal IEnumerable<EntitySet> EntitySets
        {
            get { return _entitySets.Values; }
        }

        /// <summary>
        /// The setOperations argument is ignored in this stub, so every set allows adds, edits and
        /// removes. The library instead refuses any operation that a set was not created with.
        /// </summary>
        protected void CreateEntitySet<TEntity>(EntitySetOperations setOperations) where TEntity : class
        {
            _entitySets[typeof(TEntity)] = new EntitySet<TEntity>(this);
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : class
        {
            return (EntitySet<TEntity>)_entitySets[typeof(TEntity)];
        }
    }

    public abstract class EntitySet : IEnumerable
    {
        private readonly EntityContainer _container;
        internal readonly List<object> Items = new List<object>();
        internal readonly List<object> Removed = new List<object>();

        // Each entity's values as last loaded or submitted: one without a snapshot is new, one that differs from it is modified.
        internal readonly Dictionary<object, string> Snapshots = new Dictionary<object, string>();

        internal EntitySet(EntityContainer container)
        {
            _container = container;
        }

        public void Add(object entity)
        {
            Items.Add(entity);
            var tracked = entity as Entity;
            if (tracked != null)
            {
                tracked.Container = _container;
            }
        }

        public void Remove(object entity)
        {
            // Removing an entity that the set does not hold does nothing in this stub, whereas the
            // library throws.
            Items.Remove(entity);
            if (Snapshots.ContainsKey(entity))
            {
                Removed.Add(entity);
            }
        }

        // An entity that the set already holds under the same identity is kept as it is.
        internal object Load(object entity)
        {
            var tracked = entity as Entity;
            object held = tracked == null ? null : Items.FirstOrDefault(e => tracked.GetIdentity().Equals(((Entity)e).GetIdentity()));
            if (held != null)
            {
                return held;
            }
            Add(entity);
            Snapshots[entity] = Snapshot(entity);
            return entity;
        }

        internal void AcceptChanges()
        {
            Removed.ForEach(e => Snapshots.Remove(e));
            Removed.Clear();
            Items.ForEach(e => Snapshots[e] = Snapshot(e));
        }

        internal static string Snapshot(object entity)
        {
            return Wire.Serializer.Serialize(Wire.ToDictionary(entity));
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity> where TEntity : class
    {
        internal EntitySet(EntityContainer container) : base(container)
        {
        }

        public new IEnumerator<TEntity> GetEnumerator()
        {
            return Items.Cast<TEntity>().GetEnumerator();
        }
    }

    // The entities of the parent's container that the association's filter selects.
    public sealed class EntityCollection<TEntity> : IEnumerable<TEntity> where TEntity : Entity
    {
        private readonly Entity _parent;
        private readonly Func<TEntity, bool> _filter;
        private readonly Action<TEntity> _attach, _detach;

        public EntityCollection(Entity parent, string memberName, Func<TEntity, bool> entityPredicate, Action<TEntity> attachAction, Action<TEntity> detachAction)
        {
            _parent = parent;
            _filter = entityPredicate;
            _attach = attachAction;
            _detach = detachAction;
        }

        public void Add(TEntity entity)
        {
            if (this.Contains(entity))
            {
                return;
            }
            if (entity.Container == null && _parent.Container != null)
            {
                _parent.Container.GetEntitySet<TEntity>().Add(entity);
            }
            _attach(entity);
        }

        public void Remove(TEntity entity)
        {
            if (this.Contains(entity))
            {
                _detach(entity);
            }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            IEnumerable<TEntity> all = _parent.Container == null ? Enumerable.Empty<TEntity>() : _parent.Container.GetEntitySet<TEntity>();
            return all.Where(_filter).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    // The entity of the parent's container that the association's filter selects, until one is assigned.
    public sealed class EntityRef<TEntity> where TEntity : Entity
    {
        private readonly Entity _parent;
        private readonly Func<TEntity, bool> _filter;
        private TEntity _entity;
        private bool _assigned;

        public EntityRef(Entity parent, string memberName, Func<TEntity, bool> entityPredicate)
        {
            _parent = parent;
            _filter = entityPredicate;
        }

        public TEntity Entity
        {
            get { return _assigned || _parent.Container == null ? _entity : _parent.Container.GetEntitySet<TEntity>().FirstOrDefault(_filter); }
            set
            {
                _entity = value;
                _assigned = true;
            }
        }
    }

    public abstract class EntityQuery
    {
        internal string QueryName;
        internal IDictionary<string, object> Parameters;

        internal abstract LoadOperation Load(DomainContext context);
    }

    public sealed class EntityQuery<TEntity> : EntityQuery where TEntity : class
    {
        internal override LoadOperation Load(DomainContext context)
        {
            return context.Load(this);
        }
    }

    public abstract class OperationBase
    {
        public Exception Error { get; internal set; }

        public bool HasError
        {
            get { return Error != null; }
        }

        public IEnumerable<ValidationResult> ValidationErrors
        {
            get
            {
                var fault = Error as DomainOperationException;
                return fault != null ? fault.ValidationErrors : Enumerable.Empty<ValidationResult>();
            }
        }
    }

    public abstract class LoadOperation : OperationBase
    {
        internal readonly List<object> Loaded = new List<object>();

        public IEnumerable<object> Entities
        {
            get { return Loaded; }
        }
    }

    public sealed class LoadOperation<TEntity> : LoadOperation
    {
        public new IEnumerable<TEntity> Entities
        {
            get { return Loaded.Cast<TEntity>(); }
        }
    }

    public sealed class SubmitOperation : OperationBase
    {
    }

    public class InvokeOperation : OperationBase
    {
        public object Value { get; internal set; }
    }

    public sealed class InvokeOperation<TValue> : InvokeOperation
    {
        public new TValue Value
        {
            get { return base.Value is TValue ? (TValue)base.Value : default(TValue); }
        }
    }

    // Named by the contracts' signatures; a query's answer travels as {"RootResults":[...],"TotalCount":n}.
    public sealed class QueryResult<T>
    {
    }

    // Named by the contracts' FaultContract attributes; a fault travels as {"ErrorMessage":...,"ValidationErrors":[...]}.
    public sealed class DomainServiceFault
    {
    }

    public sealed class ChangeSetEntry
    {
        public int Id { get; set; }

        public string Operation { get; set; }

        public object Entity { get; set; }

        public object OriginalEntity { get; set; }
    }

    public sealed class DomainOperationException : Exception
    {
        public DomainOperationException(string message, IEnumerable<ValidationResult> validationErrors) : base(message)
        {
            ValidationErrors = validationErrors;
        }

        public IEnumerable<ValidationResult> ValidationErrors { get; private set; }
    }

    public abstract class DomainClient
    {
        // One cookie container for every context, as a browser would keep.
        internal static readonly CookieContainer Cookies = new CookieContainer();

        // Sends the operation and answers the JSON that comes back; a fault is thrown as a DomainOperationException.
        internal abstract string Send(string operationName, IDictionary<string, object> parameters);
    }

    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        private readonly Uri _serviceUri;

        // A relative address resolves against the setting SERVICE_BASE_ADDRESS (the origin a browser would give).
        public WebDomainClient(Uri serviceUri)
        {
            _serviceUri = serviceUri.IsAbsoluteUri ? serviceUri : new Uri(new Uri(Environment.GetEnvironmentVariable("SERVICE_BASE_ADDRESS")), serviceUri);
        }

        internal override string Send(string operationName, IDictionary<string, object> parameters)
        {
            MethodInfo contract = typeof(TContract).GetMethod("Begin" + operationName);
            bool get = contract != null && contract.IsDefined(typeof(WebGetAttribute));
            string query = get && parameters != null
                ? "?" + string.Join("&", parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(Wire.Serializer.Serialize(p.Value)))) : "";
            var request = (HttpWebRequest)WebRequest.Create(_serviceUri + "/" + operationName + query);
            request.CookieContainer = Cookies;
            if (!get)
            {
                request.Method = "POST";
                request.ContentType = "application/json";
                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(Wire.Serializer.Serialize(parameters ?? new Dictionary<string, object>()));
                }
            }
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    return Read(response);
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                var fault = Wire.Serializer.Deserialize<Dictionary<string, object>>(Read(ex.Response));
                IEnumerable<ValidationResult> errors = ((IEnumerable)fault["ValidationErrors"] ?? new object[0]).Cast<IDictionary<string, object>>()
                    .Select(v => new ValidationResult((string)v["Message"], ((IEnumerable)v["Members"]).Cast<string>())).ToList();
                throw new DomainOperationException((string)fault["ErrorMessage"], errors);
            }
        }

        private static string Read(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }

    public abstract class DomainContext
    {
        private readonly DomainClient _domainClient;
        private EntityContainer _entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            _domainClient = domainClient;
        }

        public EntityContainer EntityContainer
        {
            get { return _entityContainer ?? (_entityContainer = CreateEntityContainer()); }
        }

        protected abstract EntityContainer CreateEntityContainer();

        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : class
        {
            // This stub ignores hasSideEffects and isComposable, and a query carries only its name
            // and parameters. The library's queries can instead be composed with Where, OrderBy,
            // Skip and Take.
            return new EntityQuery<TEntity> { QueryName = queryName, Parameters = parameters };
        }

        // Checks each parameter object's own validation attributes before anything is sent.
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            foreach (object value in parameters == null ? Enumerable.Empty<object>() : parameters.Values)
            {
                if (value != null && !Wire.IsSimple(value.GetType()))
                {
                    Validator.ValidateObject(value, new ValidationContext(value), true);
                }
            }
        }

        public LoadOperation<TEntity> Load<TEntity>(EntityQuery<TEntity> query) where TEntity : class
        {
            var operation = new LoadOperation<TEntity>();
            // In this stub, an error from the call is stored in the operation's Error and never
            // thrown, here as in InvokeOperation and SubmitChanges. The library instead throws any
            // error that is not marked as handled.
            try
            {
                var answer = Wire.Serializer.Deserialize<Dictionary<string, object>>(_domainClient.Send(query.QueryName, query.Parameters));
                EntitySet entitySet = EntityContainer.GetEntitySet<TEntity>();
                foreach (object row in (IEnumerable)answer["RootResults"])
                {
                    operation.Loaded.Add(entitySet.Load(Wire.Convert(row, typeof(TEntity))));
                }
            }
            catch (Exception ex) when (ex is DomainOperationException || ex is WebException)
            {
                operation.Error = ex;
            }
            return operation;
        }

        protected InvokeOperation InvokeOperation(string operationName, Type returnType, IDictionary<string, object> parameters, bool hasSideEffects,
            Action<InvokeOperation> callback, object userState)
        {
            var operation = (InvokeOperation)Activator.CreateInstance(typeof(InvokeOperation<>).MakeGenericType(returnType));
            try
            {
                var answer = Wire.Serializer.Deserialize<Dictionary<string, object>>(_domainClient.Send(operationName, parameters));
                operation.Value = Wire.Convert(answer["ReturnValue"], returnType);
            }
            catch (Exception ex) when (ex is DomainOperationException || ex is WebException)
            {
                operation.Error = ex;
            }
            if (callback != null)
            {
                callback(operation);
            }
            return operation;
        }

        protected InvokeOperation<TValue> InvokeOperation<TValue>(string operationName, Type returnType, IDictionary<string, object> parameters, bool hasSideEffects,
            Action<InvokeOperation<TValue>> callback, object userState)
        {
            Action<InvokeOperation> untyped = null;
            if (callback != null)
            {
                untyped = o => callback((InvokeOperation<TValue>)o);
            }
            return (InvokeOperation<TValue>)InvokeOperation(operationName, returnType, parameters, hasSideEffects, untyped, userState);
        }

        // Sends the new, modified and removed entities of every set; the answer gives new entities their keys.
        public SubmitOperation SubmitChanges()
        {
            var changeSet = new List<ChangeSetEntry>();
            var entities = new List<object>();
            Action<string, object, string> track = (operation, entity, snapshot) =>
            {
                changeSet.Add(new ChangeSetEntry
                {
                    Id = entities.Count, Operation = operation, Entity = Wire.ToDictionary(entity),
                    OriginalEntity = snapshot == null ? null : Wire.Serializer.Deserialize<Dictionary<string, object>>(snapshot)
                        .Where(v => entity.GetType().GetProperty(v.Key).IsDefined(typeof(RoundtripOriginalAttribute))).ToDictionary(v => v.Key, v => v.Value)
                });
                entities.Add(entity);
            };
            foreach (EntitySet entitySet in EntityContainer.EntitySets)
            {
                entitySet.Removed.ForEach(e => track("Delete", e, entitySet.Snapshots[e]));
                foreach (object entity in entitySet.Items)
                {
                    string snapshot;
                    if (!entitySet.Snapshots.TryGetValue(entity, out snapshot))
                    {
                        track("Insert", entity, null);
                    }
                    else if (snapshot != EntitySet.Snapshot(entity))
                    {
                        track("Update", entity, snapshot);
                    }
                }
            }
            var submit = new SubmitOperation();
            try
            {
                string answer = _domainClient.Send("SubmitChanges", new Dictionary<string, object> { { "changeSet", changeSet } });
                foreach (ChangeSetEntry stored in Wire.Serializer.Deserialize<List<ChangeSetEntry>>(answer))
                {
                    object entity = entities[stored.Id];
                    var values = (IDictionary<string, object>)stored.Entity;
                    // Only [Key] members are copied back from the answer in this stub, whereas the
                    // library merges every member value the server returns.
                    foreach (PropertyInfo key in entity.GetType().GetProperties().Where(p => p.IsDefined(typeof(KeyAttribute)) && values.ContainsKey(p.Name)))
                    {
                        key.SetValue(entity, Wire.Convert(values[key.Name], key.PropertyType));
                    }
                }
                foreach (EntitySet entitySet in EntityContainer.EntitySets)
                {
                    entitySet.AcceptChanges();
                }
            }
            catch (Exception ex) when (ex is DomainOperationException || ex is WebException)
            {
                submit.Error = ex;
            }
            return submit;
        }
    }
}
