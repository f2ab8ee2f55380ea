/*
 * Checks named string properties of an object by reflection against a list of ValidationField
 * rules, and returns the display names of those that fail, in rule order. Each rule names the
 * property to read, the name to report and whether it needs a non-empty string or a parsable
 * e-mail address.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;

namespace Calvavik.Tiltak.Mobile.Helpers
{

    public class FieldValidator
    {
        #region Static methods
        public static List<string> ValidateInputs(object classToEvaluate, List<ValidationField> fields)
        {
            // An empty rule list returns an empty list. Two rules on the same property can report
            // its name twice.
            List<string> result = new List<string>();

            foreach (var field in fields)
            {
                // The value is cast with 'as', so a non-string property reads as null and fails
                // either check. A property name that does not exist makes the reflection call
                // throw, and the catch skips that rule without reporting it.
                try
                {
                    // Get value of given property:
                    var val = classToEvaluate.GetType().GetProperty(field.Prop).GetValue(classToEvaluate, null) as string;
                    bool fail = false;

                    if (field.Validation == ValidationField.ValidationType.NotNullOrEmptyString && string.IsNullOrEmpty(val))
                    {
                        fail = true;
                    }
                    else if (field.Validation == ValidationField.ValidationType.ValidEmailRequired)
                    {
                        if(string.IsNullOrEmpty(val))
                        {
                            fail = true;
                        }
                        else
                        {
                            try
                            {
                                // The MailAddress constructor throws on text it cannot parse. The
                                // object is discarded, and only whether it throws decides the
                                // result.
                                MailAddress ma = new MailAddress(val);
                            }
                            catch(Exception)
                            {
                                fail = true;
                            }
                        }
                    }

                    if (fail)
                    {
                        // The display name is reported, not the property name.
                        result.Add(field.Name);
                    }
                }
                catch (Exception)
                {
                    //Not valid prop
                }
            }

            return result;
        }
        #endregion
    }

    public class ValidationField
    {
        public string Prop { get; set; }
        public string Name { get; set; }
        public enum ValidationType
        {
            NotNullOrEmptyString,
            ValidEmailRequired
        }
        public ValidationType Validation { get; set; }
        /// <summary>
        /// Takes the property to read, the name to report on failure and the check to apply.
        /// </summary>
        public ValidationField(string prop, string fieldname, ValidationType validationType)
        {
            Prop = prop;
            Name = fieldname;
            Validation = validationType;
        }

    }
}
