using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using HierarchyConverterSample.Web;

// The model's schema and its one association, so that a detached Post knows its Children and Parent.
[assembly: EdmSchemaAttribute()]
[assembly: EdmRelationshipAttribute("PostModel", "PostPost", "Post", RelationshipMultiplicity.One, typeof(Post), "Post1", RelationshipMultiplicity.Many, typeof(Post), true)]
