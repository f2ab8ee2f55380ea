/*
 * Groups document templates under a name, with a Suspended flag and audit fields. The user groups
 * linked to a category are kept in DocumentTemplateCategoryUserGroup rows, and both collections
 * start null.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class DocumentTemplateCategory
    {
        public DocumentTemplateCategory()
        {
        }

        public int TemplateCategoryId { get; set; }
        public string Name { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public ICollection<DocumentDocumentTemplate> DocumentDocumentTemplate { get; set; }
        public ICollection<DocumentTemplateCategoryUserGroup> DocumentTemplateCategoryUserGroup { get; set; }
    }
}
