/*
 * Stores a named text template with a Suspended flag and audit fields; it holds no references to
 * other classes.
 */
using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    public class DocumentSmsTemplate
    {
        public int SmsTemplateId { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public bool Suspended { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? CreatedByUserId { get; set; }
        public DateTime? ChangedDate { get; set; }
        public int? ChangedByUserId { get; set; }
    }
}
