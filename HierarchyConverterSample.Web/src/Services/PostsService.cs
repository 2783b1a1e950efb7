/*
 * Exposes posts to clients as a domain service over the PostEntities context. The two queries
 * return posts with their direct children loaded, filtered by parent id. The insert, update and
 * delete methods only stage changes on the context.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using System.ServiceModel.DomainServices.EntityFramework;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;

namespace HierarchyConverterSample.Web.Services
{
    // Implements application logic using the PostEntities context.
    [EnableClientAccess()]
    public class PostsService : LinqToEntitiesDomainService<PostEntities>
    {
        public IQueryable<Post> GetPosts()
        {
            // A ParentId of 0 marks a top-level post; Include loads each result's children in the
            // same query.
            return ObjectContext.Posts.Include("Children").Where(p => p.ParentId == 0);
        }

        public IQueryable<Post> GetPostsByParentId(int parentId)
        {
            return ObjectContext.Posts.Include("Children").Where(p => p.ParentId == parentId);
        }

        public void InsertPost(Post post)
        {
            // A post the context already tracks is only switched to Added; a detached one must be
            // added to the set instead.
            if ((post.EntityState != EntityState.Detached))
            {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(post, EntityState.Added);
            }
            else
            {
                this.ObjectContext.Posts.AddObject(post);
            }
        }

        public void UpdatePost(Post currentPost)
        {
            this.ObjectContext.Posts.AttachAsModified(currentPost, this.ChangeSet.GetOriginal(currentPost));
        }

        public void DeletePost(Post post)
        {
            if ((post.EntityState == EntityState.Detached))
            {
                // DeleteObject needs a tracked entity, so a detached post is attached first.
                this.ObjectContext.Posts.Attach(post);
            }

            this.ObjectContext.Posts.DeleteObject(post);
        }
    }
}
