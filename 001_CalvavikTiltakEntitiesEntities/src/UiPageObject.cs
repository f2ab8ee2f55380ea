/*
 * Describes one control on a page, including type, layout, data binding, validation and caption.
 * Controls can nest through ParentObject, which makes the controls a tree. Group-level hidden and
 * read-only rows, tasks and grid configurations all refer to a control by its id.
 */
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class UiPageObject
    {
        public UiPageObject()
        {
        }

        public int PageObjectId { get; set; }
        public string ObjectType { get; set; }
        public string ObjectName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// PageId is nullable, so a control can exist without a page, and Page is then null.
        /// </summary>
        public int? PageId { get; set; }
        public bool ReadOnly { get; set; }
        /// <summary>
        /// TabOrder is a short, while the other numeric layout values are ints.
        /// </summary>
        public short? TabOrder { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public bool Required { get; set; }
        public bool Visible { get; set; }
        public string ValueField { get; set; }
        /// <summary>
        /// ParentObject holds a parent control's PageObjectId. ParentObjectNavigation is that
        /// parent, and InverseParentObjectNavigation lists the controls whose ParentObject is this
        /// id.
        /// </summary>
        public int? ParentObject { get; set; }
        public int? Xposition { get; set; }
        public int? Yposition { get; set; }
        public string DataType { get; set; }
        public string Format { get; set; }
        /// <summary>
        /// LookupEntityName names an entity by string, with no reference property.
        /// </summary>
        public string LookupEntityName { get; set; }
        public string FieldNameSortGroup { get; set; }
        public string Caption { get; set; }
        public int? MaxLength { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public System.DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }

        public UiPage Page { get; set; }
        public UiPageObject ParentObjectNavigation { get; set; }
        /// <summary>
        /// Hidden and read-only are kept as separate row sets, so the same control can appear in
        /// either or both for a group.
        /// </summary>
        public ICollection<AuthorizationUserGroupPageObjectHidden> AuthorizationUserGroupPageObjectHidden { get; set; }
        public ICollection<AuthorizationUserGroupPageObjectReadOnly> AuthorizationUserGroupPageObjectReadOnly { get; set; }
        public ICollection<UiPageObject> InverseParentObjectNavigation { get; set; }
        public ICollection<TaskTask> TaskTask { get; set; }
        public ICollection<UiGridConfiguration> UiGridConfiguration { get; set; }
    }
}
