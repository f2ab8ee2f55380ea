/*
 * Models a department tree: a department can name a parent through Parent, and it lists its
 * children, its user groups, its internal placings and an optional responsible employee.
 */
using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class MainDepartment
    {
        public int DepartmentId { get; set; }
        public string DepartmentCode { get; set; }
        /// <summary>
        /// A short, not an int like the other keys here.
        /// </summary>
        public short? CompanyId { get; set; }
        public int? Parent { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
        public int? RespEmployee1Id { get; set; }

        /// <summary>
        /// ParentNavigation and InverseParentNavigation are the two ends of the Parent link; a
        /// department whose Parent is null has no parent.
        /// </summary>
        public MainDepartment ParentNavigation { get; set; }
        public ActorActor RespEmployee1 { get; set; }
        public ICollection<MainDepartment> InverseParentNavigation { get; set; }
        public ICollection<MainDepartmentUserGroup> MainDepartmentUserGroup { get; set; }
        public ICollection<ProgramInternalPlacing> ProgramInternalPlacing { get; set; }
    }
}
