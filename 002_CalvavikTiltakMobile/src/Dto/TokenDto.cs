/*
 * Carries a single token string with no further logic.
 */
namespace Calvavik.Tiltak.Mobile.Dto
{
    public class TokenDto
    {
        public string Token { get; set; }
    }
}
