/*
 * Joins a template category to a user group, holding both ids and both referenced records.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class DocumentTemplateCategoryUserGroup
    {
        public int TemplateCategoryId { get; set; }
        public int UserGroupId { get; set; }

        public DocumentTemplateCategory TemplateCategory { get; set; }
        public AuthorizationUserGroup UserGroup { get; set; }
    }
}
