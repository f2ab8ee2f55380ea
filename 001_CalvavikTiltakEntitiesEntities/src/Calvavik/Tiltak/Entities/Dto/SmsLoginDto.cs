/*
 * Holds SMS settings: a number, credentials and an on/off flag.
 */
namespace Calvavik.Tiltak.Entities.Dto
{
    public class SmsLoginDto
    {
        public string SmsNumber { get; set; }
        public string SmsUser { get; set; }
        public string SmsPassword { get; set; }
        public bool SmsEnabled { get; set; }
    }
}
