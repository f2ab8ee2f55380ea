/*
 * Carries the outcome of a credential check and turns the server's free-text reply into one of the
 * app's fixed user messages.
 */
using Calvavik.Tiltak.Mobile.Helpers;

namespace Calvavik.Tiltak.Mobile.Services
{
    public class LoginResponse
    {
        /// <summary>
        /// True on HTTP.OK (all error codes are false)
        /// </summary>
        public bool Success { get; set; }
        
        /// <summary>
        /// HTTP.StatusCode 
        /// </summary>
        public int StatusCode { get; set; }
        
        /// <summary>
        /// Response body from the server
        /// </summary>
        public string SystemMessage { get; set; }
        
        /// <summary>
        /// Lower-cases SystemMessage and tests keywords in a fixed order, and the first hit wins.
        /// For example, "Incorrect password, account locked" matches "incorrect" before "locked"
        /// and gives MessageWrongUserOrPassword. A null, blank or unmatched message gives
        /// MessageUnknownError.
        /// </summary>
        public string Message {
            get
            {
                var ret = Constants.MessageUnknownError;
            
                if (!string.IsNullOrWhiteSpace(SystemMessage))
                {
                    var responseMessage = SystemMessage.ToLower();

                    if (responseMessage.Contains("incorrect"))
                    {
                        ret = Constants.MessageWrongUserOrPassword;
                    }
                    else if (responseMessage.Contains("locked"))
                    {
                        ret = Constants.MessageUserLocked;
                    }
                    else if (responseMessage.Contains("suspended"))
                    {
                        ret = Constants.MessageUserSuspended;
                    }
                    else if (responseMessage.Contains("access"))
                    {
                        ret = Constants.MessageUserNoAccess;
                    }
                    else if (responseMessage.Contains("phone"))
                    {
                        ret = Constants.MessageSmsServiceError;
                    }
                }

                return ret;
            }
        }
    }
}
