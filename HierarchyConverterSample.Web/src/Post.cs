/*
 * Attaches metadata to the partial Post entity, which controls how it is sent to clients.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.ServiceModel.DomainServices.Server;
using System.Web;
using System.Xml.Serialization;

namespace HierarchyConverterSample.Web
{
    [MetadataType(typeof(Post.PostMetadata))]
    public partial class Post
    {
        internal sealed class PostMetadata
        {
            private PostMetadata()
            {
            }

            public int Id { get; set; }

            public string Content { get; set; }

            public int ParentId { get; set; }

            public Post Parent { get; set; }

            /// <summary>
            /// The Children collection is always included with a post, and its Count is sent to the
            /// client as ChildrenCount.
            /// </summary>
            [Include("Count", "ChildrenCount")]
            public EntityCollection<Post> Children { get; set; }
        }
    }
}
