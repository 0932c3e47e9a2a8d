/*
 * Provides the shared conversion routine that the settings classes use when reading XML text.
 * ValidateSetting picks a parser from the runtime type of the supplied default. On any failure it
 * appends a SettingsError naming the element and the class instead of throwing, then returns the
 * default so the caller's assignment leaves the value as it was.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


namespace Mivatix.Common
{
    public class SettingsErrorHandler
    {
        /// <summary>
        /// Each failed read gets one entry. Element holds the name passed to ValidateSetting, and
        /// Exception wraps a message built from the original error.
        /// </summary>
        public struct SettingsError
        {
            public Exception Exception { get; set; }
            public string Element { get; set; }
        }

        /// <summary>
        /// Instance form that supplies this as the sender for the error message.
        /// </summary>
        protected object ValidateSetting(string value, string name, object @default, List<SettingsError> errors)
        {
            return ValidateSetting(this, value, name, @default, errors);
        }

        protected static object ValidateSetting(object sender, string value, string name, object @default, List<SettingsError> errors)
        {
            try
            {
                // The type of @default selects the parser. Enums use Enum.Parse, and float uses
                // invariant culture so "0.5000" reads the same on any machine. Byte, int, bool and
                // DateTime use their own Parse methods, and strings pass through unchanged. Any
                // other type throws into the catch.
                var defaultType = @default.GetType();

                // enum
                if (defaultType.BaseType == typeof(Enum))
                {
                    // Enum.Parse accepts both names and numeric strings. A comma-separated list
                    // such as "A, B" is returned without the IsDefined check. A single numeric
                    // value that matches no member is rejected below, and the default is kept.
                    var eType = Enum.Parse(defaultType, value);

                    // check for other values in list of enums
                    if (value.Contains(","))
                        return eType;

                    if (!Enum.IsDefined(defaultType, eType))
                        throw new Exception("Unknown settings type");

                    return eType;
                }
                
                // float
                if (defaultType == typeof(float))
                    return float.Parse(value, CultureInfo.InvariantCulture);

                // byte
                if (defaultType == typeof(byte))
                    return byte.Parse(value);

                // int
                if (defaultType == typeof(int))
                    return int.Parse(value);

                // bool
                if (defaultType == typeof(bool))
                    return bool.Parse(value);

                // DateTime
                if (defaultType == typeof(DateTime))
                    return DateTime.Parse(value);

                // String
                if (defaultType == typeof(string))
                    return value;
                
                throw new Exception("Conversion type not supported");
            }
            catch (Exception ex)
            {
                var error = new SettingsError();

                // The last segment of the type name identifies the settings class in the message,
                // e.g. "Mivatix.Common.TrackSettings" gives "TrackSettings".
                var tmp = sender.ToString().Split('.');
                var senderName = tmp[tmp.Length - 1];

                var errMsg = string.Format("Error reading element \"{0}\" in {2}: {1}", name, ex.Message, senderName);

                error.Exception = new Exception(errMsg);
                error.Element = name;

                errors.Add(error);
            }

            // Reached only after the catch, because every successful conversion returns from
            // inside the try.
            return @default;
        }
    }
}
