using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    /// <summary>
    /// Vehicle or implement geometry plus the turning limit derived from it. MinimumRadius
    /// recomputes MaxSteeringAngle and R from the current L, so L must be set before MinimumRadius
    /// for the two to agree.
    /// </summary>
    public class OffsetSettings : SettingsErrorHandler
    {
        #region Fields

        /// <summary>
        /// Steering angle limit in radians, used when no minimum radius is configured
        /// (MinimumRadius is zero).
        /// </summary>
        private const float MAX_STEERING_ANGLE = 0.52f;
        /// <summary>
        /// Lower bound for any positive minimum radius, so Atan(L / radius) cannot approach its
        /// limit for tiny radii.
        /// </summary>
        private const float MIN_RADIUS = 1;
        private float minimumRadius;
        #endregion

        /// <summary>
        /// Beam length from rear axle to steering pivot.
        /// </summary>
        public float A { get; set; }

        /// <summary>
        /// Beam length from steering pivot to sensor.
        /// </summary>
        public float B { get;set; }

        /// <summary>
        /// Distance from device sensing point to point of course angle.
        /// </summary>
        public float Cf { get; set; }

        /// <summary>
        /// Distance from point of rear offset to sensing point.
        /// </summary>
        public float Cr { get; set; }

        /// <summary>
        /// Distance from point of course angle to front pivot point.
        /// </summary>
        public float D { get; set; }

        /// <summary>
        /// Distance between rear axles.
        /// </summary>
        public float E { get; set; }

        /// <summary>
        /// Wheel base of tractor.
        /// </summary>
        public float L { get; set; }

        /// <summary>
        /// Lever between two wheels
        /// </summary>
        public float S { get; set; }

        /// <summary>
        /// The turning radius.
        /// </summary>
        public float R { get; private set; }

        /// <summary>
        /// Distance from device sensing point to point of course angle.
        /// </summary>
        public float F { get; set; }

        /// <summary>
        /// Minimum turning radius.
        /// </summary>
        public float MinimumRadius
        {
            get { return minimumRadius; }
            set
            {
                // Zero and negative values are kept as given; only positive values are raised to
                // MIN_RADIUS. For example, 0.4 becomes 1.
                minimumRadius = value;
                if (minimumRadius > 0)
                    minimumRadius = Math.Max(minimumRadius, MIN_RADIUS);
                // With L = 2.8 and radius 5, the angle is Atan(0.56), about 0.51 rad. With radius
                // 0, the angle falls back to 0.52 rad.
                MaxSteeringAngle = minimumRadius != 0 ? (float)Math.Atan(L / minimumRadius) : MAX_STEERING_ANGLE;
                // With radius 0, R = 2.8 / Tan(0.52), about 4.9. Otherwise R equals the clamped
                // minimum radius.
                R = minimumRadius != 0 ? minimumRadius : (float)(L / Math.Tan(MaxSteeringAngle));
            }
        }

        public float MaxSteeringAngle { get; private set; }

        public OffsetSettings()
        {
            SetDefaults();
        }

        /// <summary>
        /// Create xml element
        /// </summary>
        /// <param name="doc">Parent element's xml document</param>
        /// <returns>The newly created xml element</returns>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            // Values are written with four decimals in invariant culture, so files read the same
            // on machines using a decimal comma.
            const string FAC = "F4";
            var cultureInvariant = CultureInfo.InvariantCulture;
            var element = doc.CreateElement("Offsets");
            // Zero values are left out of the file. On load, a missing attribute keeps whatever
            // the property already holds, which is the default after SetDefaults.
            if (A != 0) element.SetAttribute("A", A.ToString(FAC, cultureInvariant));
            if (B != 0) element.SetAttribute("B", B.ToString(FAC, cultureInvariant));
            if (Cf != 0) element.SetAttribute("Cf", Cf.ToString(FAC, cultureInvariant));
            if (Cr != 0) element.SetAttribute("Cr", Cr.ToString(FAC, cultureInvariant));
            if (D != 0) element.SetAttribute("D", D.ToString(FAC, cultureInvariant));
            if (E != 0) element.SetAttribute("E", E.ToString(FAC, cultureInvariant));
            if (L != 0) element.SetAttribute("L", L.ToString(FAC, cultureInvariant));
            if (S != 0) element.SetAttribute("S", S.ToString(FAC, cultureInvariant));
            // The minimum radius is stored under the attribute name "R", not under the derived R
            // property.
            if (MinimumRadius != 0) element.SetAttribute("R", MinimumRadius.ToString(FAC, cultureInvariant));
            if (F != 0) element.SetAttribute("F", F.ToString(FAC, cultureInvariant));
            return element;
        }

        /// <summary>
        /// Populate properties based on data in xml node tree.
        /// </summary>
        /// <param name="node">Node to start processing.</param>
        /// <param name="errors">List of errors returned</param>
        public void FromXmlNode(XmlNode node, List<SettingsError> errors)
        {
            // Attribute names are matched case-insensitively. Unknown attributes are ignored. A
            // value that fails validation keeps the current value and is reported in errors.
            for (var i = 0; i < node.Attributes.Count; i++)
            {
                var attName = node.Attributes[i].Name.ToLower();
                var attValue = node.Attributes[i].Value;
                switch (attName)
                {
                    case "a":
                        A = (float)ValidateSetting(attValue, attName, A, errors);
                        break;
                    case "b":
                        B = (float)ValidateSetting(attValue, attName, B, errors);
                        break;
                    case "cf":
                        Cf = (float)ValidateSetting(attValue, attName, Cf, errors);
                        break;
                    case "cr":
                        Cr = (float)ValidateSetting(attValue, attName, Cr, errors);
                        break;
                    case "d":
                        D = (float)ValidateSetting(attValue, attName, D, errors);
                        break;
                    case "e":
                        E = (float)ValidateSetting(attValue, attName, E, errors);
                        break;
                    case "l":
                        L = (float)ValidateSetting(attValue, attName, L, errors);
                        break;
                    case "s":
                        S = (float)ValidateSetting(attValue, attName, S, errors);
                        break;
                    case "r":
                        // Attributes are applied in file order, so an "r" that comes before "l"
                        // derives the angle from the previous L.
                        MinimumRadius = (float)ValidateSetting(attValue, attName, MinimumRadius, errors);
                        break;
                    case "f":
                        F = (float)ValidateSetting(attValue, attName, F, errors);
                        break;
                }
            }
        }

        /// <summary>
        /// Copy settings from one object to another.
        /// </summary>
        /// <typeparam name="T">Must inherit this class.</typeparam>
        /// <returns>A shallow copy of this class.</returns>
        public T ShallowCopy<T>() where T : OffsetSettings
        {
            // Copies the field values but not nested objects. Only value-type fields exist here,
            // so the copy is independent.
            return (T)MemberwiseClone();
        }

        #region Defaults

        /// <summary>
        /// Resets properties to default values.
        /// </summary>
        public void SetDefaults()
        {
            A = 0.0F;
            B = 0.0F;
            Cf = 0.0F;
            Cr = 0.0F;
            D = 0.0F;
            E = 1.5F;
            L = 2.8F;
            S = 0.0F;
            // Setting MinimumRadius after L makes MaxSteeringAngle and R use the default 2.8 m
            // wheel base. The next line then restores the same fallback angle explicitly.
            MinimumRadius = 0.0F;
            F = 0.0F;
            MaxSteeringAngle = MAX_STEERING_ANGLE;
        }

        #endregion Defaults
    }
}
