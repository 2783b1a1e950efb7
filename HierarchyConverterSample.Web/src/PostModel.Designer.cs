namespace HierarchyConverterSample.Web
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    public class PostEntities : ObjectContext
    {
        private ObjectSet<Post> _Posts;

        #region Constructors
    
        /// <summary>
        /// Initializes a new PostEntities object using the connection string found in the 'PostEntities' section of the application configuration file.
        /// </summary>
        public PostEntities() : 
                base("name=PostEntities", "PostEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new PostEntities object.
        /// </summary>
        public PostEntities(string connectionString) : 
                base(connectionString, "PostEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new PostEntities object.
        /// </summary>
        public PostEntities(EntityConnection connection) : 
                base(connection, "PostEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region ObjectSet Properties
    
        public ObjectSet<Post> Posts
        {
            get
            {
                if ((this._Posts == null))
                {
                    this._Posts = base.CreateObjectSet<Post>("Posts");
                }
                return this._Posts;
            }
        }

        #endregion
        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Posts EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToPosts(Post post)
        {
            base.AddObject("Posts", post);
        }

        #endregion
    }

    #region Entities
    
    [EdmEntityTypeAttribute(NamespaceName="PostModel", Name="Post")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Post : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Post object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="content">Initial value of the Content property.</param>
        /// <param name="parentId">Initial value of the ParentId property.</param>
        public static Post CreatePost(int id, string content, int parentId)
        {
            Post post = new Post();
            post.Id = id;
            post.Content = content;
            post.ParentId = parentId;
            return post;
        }

        #endregion
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Content
        {
            get
            {
                return this._Content;
            }
            set
            {
                this.ReportPropertyChanging("Content");
                this._Content = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Content");
            }
        }
        private string _Content;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int ParentId
        {
            get
            {
                return this._ParentId;
            }
            set
            {
                this.ReportPropertyChanging("ParentId");
                this._ParentId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ParentId");
            }
        }
        private int _ParentId;

        #endregion
        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PostModel", "PostPost", "Post1")]
        public EntityCollection<Post> Children
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Post>("PostModel.PostPost", "Post1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Post>("PostModel.PostPost", "Post1", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PostModel", "PostPost", "Post")]
        public Post Parent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Post>("PostModel.PostPost", "Post").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Post>("PostModel.PostPost", "Post").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Post> ParentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Post>("PostModel.PostPost", "Post");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Post>("PostModel.PostPost", "Post", value);
                }
            }
        }

        #endregion
    }

    #endregion
}
