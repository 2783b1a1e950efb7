namespace HierarchyConverterSample {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    
    
    public sealed class WebContext : WebContextBase {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="WebContext"/> class.
        /// </summary>
        public WebContext() {
        }
        
        new public static HierarchyConverterSample.WebContext Current {
            get {
                return ((global::HierarchyConverterSample.WebContext)(WebContextBase.Current));
            }
        }
        
        new public global::HierarchyConverterSample.Web.User User {
            get {
                return ((global::HierarchyConverterSample.Web.User)(base.User));
            }
        }
    }
}
namespace HierarchyConverterSample.Web {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.ServiceModel.Web;
    
    
    /// <summary>
    /// Provides access to all <see cref="HierarchyConverterSample.Web.User"/> entities and a
    /// number of custom Authentication operations.
    /// </summary>
    public sealed class AuthenticationContext : AuthenticationDomainContextBase {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationContext"/> class.
        /// </summary>
        public AuthenticationContext() : 
                this(new WebDomainClient<AuthenticationContext.IAuthenticationServiceContract>(new System.Uri("HierarchyConverterSample-Web-AuthenticationService.svc", System.UriKind.Relative))) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationContext"/> class.
        /// </summary>
        /// <param name="serviceUri">Service Uri.</param>
        public AuthenticationContext(System.Uri serviceUri) : 
                this(new WebDomainClient<AuthenticationContext.IAuthenticationServiceContract>(serviceUri)) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationContext"/> class.
        /// </summary>
        /// <param name="domainClient">DomainClient instance.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="domainClient"/> is null.</exception>
        public AuthenticationContext(DomainClient domainClient) : 
                base(domainClient) {
        }
        
        /// <summary>
        /// Gets the set of <see cref="Web.User"/> entity instances that have
        /// been loaded into this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Web.User> Users {
            get {
                return this.EntityContainer.GetEntitySet<Web.User>();
            }
        }
        
        /// <summary>
        /// Creates a query for <see cref="Web.User"/> entities.
        /// </summary>
        /// <returns>A query for all <see cref="Web.User"/> entities.</returns>
        public EntityQuery<Web.User> GetUserQuery() {
            this.ValidateMethod("GetUserQuery", null);
            return base.CreateQuery<Web.User>("GetUser", null, false, false);
        }
        
        /// <summary>
        /// Creates a query for <see cref="Web.User"/> entities.
        /// </summary>
        /// <param name="userName">The user's name.</param>
        /// <param name="password">The user's password.</param>
        /// <param name="isPersistent"><value>true</value> to persist a cookie on the client; otherwise, <value>false</value>.</param>
        /// <param name="customData">The custom data to store in the user's cookie.</param>
        /// <returns>A query for all <see cref="Web.User"/> entities.</returns>
        public EntityQuery<Web.User> LoginQuery(string userName, string password, bool isPersistent, string customData) {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("userName", userName);
            parameters.Add("password", password);
            parameters.Add("isPersistent", isPersistent);
            parameters.Add("customData", customData);
            this.ValidateMethod("LoginQuery", parameters);
            return base.CreateQuery<Web.User>("Login", parameters, true, false);
        }
        
        /// <summary>
        /// Creates a query for <see cref="Web.User"/> entities.
        /// </summary>
        /// <returns>A query for all <see cref="Web.User"/> entities.</returns>
        public EntityQuery<Web.User> LogoutQuery() {
            this.ValidateMethod("LogoutQuery", null);
            return base.CreateQuery<Web.User>("Logout", null, true, false);
        }
        
        /// <summary>
        /// Creates the entity container that holds entity sets and associations for this
        /// DomainContext.
        /// </summary>
        /// <returns>A new <see cref="EntityContainer"/> instance</returns>
        protected override EntityContainer CreateEntityContainer() {
            return new AuthenticationContextEntityContainer();
        }
        
        /// <summary>
        /// EntityContainer subclass defines a container that represents
        /// the set of EntitySets surfaced by this DomainContext.
        /// </summary>
        internal sealed class AuthenticationContextEntityContainer : EntityContainer {
            
            /// <summary>
            /// Initializes a new instance of the <see cref="AuthenticationContextEntityContainer"/> class.
            /// </summary>
            public AuthenticationContextEntityContainer() {
                this.CreateEntitySet<Web.User>(EntitySetOperations.Edit);
            }
        }
        
        /// <summary>
        /// This interface is the strongly-typed service contract for the DomainService (used for asynchronous operations).
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface IAuthenticationServiceContract {
            
            /// <summary>
            /// Begins an asynchronous invoke of the GetUser operation.
            /// </summary>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/AuthenticationService/GetUser", ReplyAction="http://tempuri.org/AuthenticationService/GetUserResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/AuthenticationService/GetUserDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetUser(System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the GetUser operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Web.User> EndGetUser(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous invoke of the Login operation.
            /// </summary>
            /// <param name="userName">The userName value.</param>
            /// <param name="password">The password value.</param>
            /// <param name="isPersistent">The isPersistent value.</param>
            /// <param name="customData">The customData value.</param>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/AuthenticationService/Login", ReplyAction="http://tempuri.org/AuthenticationService/LoginResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/AuthenticationService/LoginDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginLogin(string userName, string password, bool isPersistent, string customData, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the Login operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Web.User> EndLogin(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous invoke of the Logout operation.
            /// </summary>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/AuthenticationService/Logout", ReplyAction="http://tempuri.org/AuthenticationService/LogoutResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/AuthenticationService/LogoutDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginLogout(System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the Logout operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Web.User> EndLogout(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous invoke of the SubmitChanges operation.
            /// </summary>
            /// <param name="changeSet">The changeSet value.</param>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/AuthenticationService/SubmitChanges", ReplyAction="http://tempuri.org/AuthenticationService/SubmitChangesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/AuthenticationService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(System.Collections.Generic.IEnumerable<System.ServiceModel.DomainServices.Client.ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the SubmitChanges operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            System.Collections.Generic.IEnumerable<System.ServiceModel.DomainServices.Client.ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }
    }

    /// <summary>
    /// The 'Post' entity.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/HierarchyConverterSample.Web")]
    public sealed class Post : Entity {
        
        private System.ServiceModel.DomainServices.Client.EntityCollection<Web.Post> _children;

        private int _childrenCount;

        private string _content;

        private int _id;

        private System.ServiceModel.DomainServices.Client.EntityRef<Web.Post> _parent;

        private int _parentId;

        /// <summary>
        /// Initializes a new instance of the <see cref="Post"/> class.
        /// </summary>
        public Post() {
        }
        
        /// <summary>
        /// Gets the Children value.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.AssociationAttribute("Post_Post", "Id", "ParentId")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.ServiceModel.DomainServices.Client.EntityCollection<Web.Post> Children {
            get {
                if ((this._children == null)) {
                    this._children = new System.ServiceModel.DomainServices.Client.EntityCollection<Web.Post>(this, "Children", this.FilterChildren, this.AttachChildren, this.DetachChildren);
                }
                return this._children;
            }
        }
        
        /// <summary>
        /// Gets the ChildrenCount value.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.EditableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ChildrenCount {
            get {
                return this._childrenCount;
            }
            set {
                if ((this._childrenCount != value)) {
                    this.ValidateProperty("ChildrenCount", value);
                    this._childrenCount = value;
                    this.RaisePropertyChanged("ChildrenCount");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the Content value.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        [global::System.ComponentModel.DataAnnotations.StringLengthAttribute(50)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Content {
            get {
                return this._content;
            }
            set {
                if ((this._content != value)) {
                    this.RaiseDataMemberChanging("Content");
                    this.ValidateProperty("Content", value);
                    this._content = value;
                    this.RaiseDataMemberChanged("Content");
                }
            }
        }
        
        /// <summary>
        /// Gets the Id value.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.EditableAttribute(false, AllowInitialValue=true)]
        [global::System.ComponentModel.DataAnnotations.KeyAttribute()]
        [global::System.ComponentModel.DataAnnotations.RoundtripOriginalAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this._id;
            }
            set {
                if ((this._id != value)) {
                    this.ValidateProperty("Id", value);
                    this._id = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the Parent value.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.AssociationAttribute("Post_Post", "ParentId", "Id", IsForeignKey=true)]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public Web.Post Parent {
            get {
                if ((this._parent == null)) {
                    this._parent = new System.ServiceModel.DomainServices.Client.EntityRef<Web.Post>(this, "Parent", this.FilterParent);
                }
                return this._parent.Entity;
            }
            set {
                Web.Post previous = this.Parent;
                if ((previous != value)) {
                    this.ValidateProperty("Parent", value);
                    if ((previous != null)) {
                        this._parent.Entity = null;
                        previous.Children.Remove(this);
                    }
                    if ((value != null)) {
                        this.ParentId = value.Id;
                    }
                    else {
                        this.ParentId = default(int);
                    }
                    this._parent.Entity = value;
                    if ((value != null)) {
                        value.Children.Add(this);
                    }
                    this.RaisePropertyChanged("Parent");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the ParentId value.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RoundtripOriginalAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ParentId {
            get {
                return this._parentId;
            }
            set {
                if ((this._parentId != value)) {
                    this.RaiseDataMemberChanging("ParentId");
                    this.ValidateProperty("ParentId", value);
                    this._parentId = value;
                    this.RaiseDataMemberChanged("ParentId");
                }
            }
        }
        
        private void AttachChildren(Web.Post entity) {
            entity.Parent = this;
        }
        
        private void DetachChildren(Web.Post entity) {
            entity.Parent = null;
        }
        
        private bool FilterChildren(Web.Post entity) {
            return (entity.ParentId == this.Id);
        }
        
        private bool FilterParent(Web.Post entity) {
            return (entity.Id == this.ParentId);
        }
        
        /// <summary>
        /// Returns the entity identity.
        /// </summary>
        /// <returns>The entity identity value.</returns>
        public override object GetIdentity() {
            return this._id;
        }
    }

    /// <summary>
    /// The 'UserRegistrationContext' DomainContext.
    /// </summary>
    public sealed class UserRegistrationContext : DomainContext {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UserRegistrationContext"/> class.
        /// </summary>
        public UserRegistrationContext() : 
                this(new WebDomainClient<UserRegistrationContext.IUserRegistrationServiceContract>(new System.Uri("HierarchyConverterSample-Web-UserRegistrationService.svc", System.UriKind.Relative))) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UserRegistrationContext"/> class.
        /// </summary>
        /// <param name="serviceUri">Service Uri.</param>
        public UserRegistrationContext(System.Uri serviceUri) : 
                this(new WebDomainClient<UserRegistrationContext.IUserRegistrationServiceContract>(serviceUri)) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UserRegistrationContext"/> class.
        /// </summary>
        /// <param name="domainClient">DomainClient instance.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="domainClient"/> is null.</exception>
        public UserRegistrationContext(DomainClient domainClient) : 
                base(domainClient) {
        }
        
        /// <summary>
        /// Gets the set of <see cref="RegistrationData"/> entity instances that have
        /// been loaded into this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<RegistrationData> RegistrationDatas {
            get {
                return this.EntityContainer.GetEntitySet<RegistrationData>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="System.ServiceModel.DomainServices.Client.EntityQuery`1"/> to query <see cref="RegistrationData"/>.
        /// </summary>
        public EntityQuery<RegistrationData> GetUsersQuery() {
            this.ValidateMethod("GetUsersQuery", null);
            return base.CreateQuery<RegistrationData>("GetUsers", null, false, true);
        }
        
        /// <summary>
        /// Invokes the CreateUser operation.
        /// </summary>
        /// <param name="user">The user value.</param>
        /// <param name="password">The password value.</param>
        /// <param name="callback">The optional user-supplied callback to be called when the invoke
        /// operation completes.</param>
        /// <param name="userState">An optional user-supplied state object that will be passed along
        /// to the callback delegate above when it is invoked.</param>
        /// <returns>An <see cref="System.ServiceModel.DomainServices.Client.InvokeOperation"/> that represents the service operation that was initiated.</returns>
        public InvokeOperation<CreateUserStatus> CreateUser(RegistrationData user, string password, System.Action<InvokeOperation<CreateUserStatus>> callback, object userState) {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("user", user);
            parameters.Add("password", password);
            this.ValidateMethod("CreateUser", parameters);
            return base.InvokeOperation<global::HierarchyConverterSample.Web.CreateUserStatus>("CreateUser", typeof(CreateUserStatus), parameters, true, callback, userState);
        }
        
        /// <summary>
        /// Invokes the CreateUser operation.
        /// </summary>
        /// <param name="user">The user value.</param>
        /// <param name="password">The password value.</param>
        /// <returns>An <see cref="System.ServiceModel.DomainServices.Client.InvokeOperation"/> that represents the service operation that was initiated.</returns>
        public InvokeOperation<CreateUserStatus> CreateUser(RegistrationData user, string password) {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("user", user);
            parameters.Add("password", password);
            this.ValidateMethod("CreateUser", parameters);
            return ((InvokeOperation<CreateUserStatus>)(this.InvokeOperation("CreateUser", typeof(CreateUserStatus), parameters, true, null, null)));
        }
        
        /// <summary>
        /// Creates the entity container that holds entity sets and associations for this
        /// DomainContext.
        /// </summary>
        /// <returns>A new <see cref="EntityContainer"/> instance</returns>
        protected override EntityContainer CreateEntityContainer() {
            return new UserRegistrationContextEntityContainer();
        }
        
        /// <summary>
        /// EntityContainer subclass defines a container that represents
        /// the set of EntitySets surfaced by this DomainContext.
        /// </summary>
        internal sealed class UserRegistrationContextEntityContainer : EntityContainer {
            
            /// <summary>
            /// Initializes a new instance of the <see cref="UserRegistrationContextEntityContainer"/> class.
            /// </summary>
            public UserRegistrationContextEntityContainer() {
                this.CreateEntitySet<RegistrationData>(EntitySetOperations.None);
            }
        }
        
        /// <summary>
        /// This interface is the strongly-typed service contract for the DomainService (used for asynchronous operations).
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface IUserRegistrationServiceContract {
            
            /// <summary>
            /// Begins an asynchronous invoke of the CreateUser operation.
            /// </summary>
            /// <param name="user">The user value.</param>
            /// <param name="password">The password value.</param>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UserRegistrationService/CreateUser", ReplyAction="http://tempuri.org/UserRegistrationService/CreateUserResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/UserRegistrationService/CreateUserDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginCreateUser(Web.RegistrationData user, string password, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the CreateUser operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            Web.CreateUserStatus EndCreateUser(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous invoke of the GetUsers operation.
            /// </summary>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UserRegistrationService/GetUsers", ReplyAction="http://tempuri.org/UserRegistrationService/GetUsersResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/UserRegistrationService/GetUsersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetUsers(System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the GetUsers operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Web.RegistrationData> EndGetUsers(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous invoke of the SubmitChanges operation.
            /// </summary>
            /// <param name="changeSet">The changeSet value.</param>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UserRegistrationService/SubmitChanges", ReplyAction="http://tempuri.org/UserRegistrationService/SubmitChangesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/UserRegistrationService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(System.Collections.Generic.IEnumerable<System.ServiceModel.DomainServices.Client.ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the SubmitChanges operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            System.Collections.Generic.IEnumerable<System.ServiceModel.DomainServices.Client.ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }
    }
}
namespace HierarchyConverterSample.Web.Services {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.Web;
    
    
    /// <summary>
    /// The 'PostsContext' DomainContext.
    /// </summary>
    public sealed class PostsContext : DomainContext {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PostsContext"/> class.
        /// </summary>
        public PostsContext() : 
                this(new WebDomainClient<PostsContext.IPostsServiceContract>(new System.Uri("HierarchyConverterSample-Web-Services-PostsService.svc", System.UriKind.Relative))) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PostsContext"/> class.
        /// </summary>
        /// <param name="serviceUri">Service Uri.</param>
        public PostsContext(System.Uri serviceUri) : 
                this(new WebDomainClient<PostsContext.IPostsServiceContract>(serviceUri)) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PostsContext"/> class.
        /// </summary>
        /// <param name="domainClient">DomainClient instance.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="domainClient"/> is null.</exception>
        public PostsContext(DomainClient domainClient) : 
                base(domainClient) {
        }
        
        /// <summary>
        /// Gets the set of <see cref="Post"/> entity instances that have
        /// been loaded into this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Post> Posts {
            get {
                return this.EntityContainer.GetEntitySet<Post>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="System.ServiceModel.DomainServices.Client.EntityQuery`1"/> to query <see cref="Post"/>.
        /// </summary>
        public EntityQuery<Post> GetPostsQuery() {
            this.ValidateMethod("GetPostsQuery", null);
            return base.CreateQuery<Post>("GetPosts", null, false, true);
        }
        
        /// <summary>
        /// Creates a new <see cref="System.ServiceModel.DomainServices.Client.EntityQuery`1"/> to query <see cref="Post"/>.
        /// </summary>
        /// <param name="parentId">The parentId value.</param>
        public EntityQuery<Post> GetPostsByParentIdQuery(int parentId) {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("parentId", parentId);
            this.ValidateMethod("GetPostsByParentIdQuery", parameters);
            return base.CreateQuery<Post>("GetPostsByParentId", parameters, false, true);
        }
        
        /// <summary>
        /// Creates the entity container that holds entity sets and associations for this
        /// DomainContext.
        /// </summary>
        /// <returns>A new <see cref="EntityContainer"/> instance</returns>
        protected override EntityContainer CreateEntityContainer() {
            return new PostsContextEntityContainer();
        }
        
        /// <summary>
        /// EntityContainer subclass defines a container that represents
        /// the set of EntitySets surfaced by this DomainContext.
        /// </summary>
        internal sealed class PostsContextEntityContainer : EntityContainer {
            
            /// <summary>
            /// Initializes a new instance of the <see cref="PostsContextEntityContainer"/> class.
            /// </summary>
            public PostsContextEntityContainer() {
                this.CreateEntitySet<Post>(EntitySetOperations.All);
            }
        }
        
        /// <summary>
        /// This interface is the strongly-typed service contract for the DomainService (used for asynchronous operations).
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface IPostsServiceContract {
            
            /// <summary>
            /// Begins an asynchronous invoke of the GetPosts operation.
            /// </summary>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/PostsService/GetPosts", ReplyAction="http://tempuri.org/PostsService/GetPostsResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/PostsService/GetPostsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetPosts(System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the GetPosts operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Post> EndGetPosts(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous invoke of the GetPostsByParentId operation.
            /// </summary>
            /// <param name="parentId">The parentId value.</param>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/PostsService/GetPostsByParentId", ReplyAction="http://tempuri.org/PostsService/GetPostsByParentIdResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/PostsService/GetPostsByParentIdDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetPostsByParentId(int parentId, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the GetPostsByParentId operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            System.ServiceModel.DomainServices.Client.QueryResult<Post> EndGetPostsByParentId(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous invoke of the SubmitChanges operation.
            /// </summary>
            /// <param name="changeSet">The changeSet value.</param>
            /// <param name="callback">The optional async callback.</param>
            /// <param name="asyncState">The optional state object.</param>
            /// <returns>The result of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/PostsService/SubmitChanges", ReplyAction="http://tempuri.org/PostsService/SubmitChangesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/PostsService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(System.Collections.Generic.IEnumerable<System.ServiceModel.DomainServices.Client.ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous invoke of the SubmitChanges operation.
            /// </summary>
            /// <param name="result">The asynchronous result.</param>
            /// <returns>The return value of the operation.</returns>
            System.Collections.Generic.IEnumerable<System.ServiceModel.DomainServices.Client.ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }
    }
}
