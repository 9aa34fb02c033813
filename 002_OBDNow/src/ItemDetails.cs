/*
 * Mutable holder of seven text fields for one detail item, each exposed as a get/set property over
 * an internal field. The parameterless constructor sets all seven to empty strings. The
 * four-argument constructor fills title, subtitle, summary and detail and empties the other three.
 * The seven-argument constructor sets all of them.
 */
namespace com.cynotec.OBDNow
{
    class ItemDetails
    {
        internal string title;
        internal string subtitle;
        internal string summary;
        internal string detail;
        internal string code;
        internal string unit;
        internal string note;

        public string Summary
        {
            get
            {
                return summary;
            }
            set
            {
                summary = value;
            }
        }
        public string Subtitle
        {
            get
            {
                return subtitle;
            }
            set
            {
                subtitle = value;
            }
        }
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
        public string Detail
        {
            get
            {
                return detail;
            }
            set
            {
                detail = value;
            }
        }
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }
        public string Note
        {
            get
            {
                return note;
            }
            set
            {
                note = value;
            }
        }

        /// <summary>
        /// Empty strings here mean every property reads as non-null right after construction.
        /// </summary>
        internal ItemDetails()
        {
            title = string.Empty;
            subtitle = string.Empty;
            summary = string.Empty;
            detail = string.Empty;
            code = string.Empty;
            unit = string.Empty;
            note = string.Empty;
        }

        /// <summary>
        /// Arguments are stored as given, null included; only code, unit and note are guaranteed
        /// empty.
        /// </summary>
        internal ItemDetails(string title, string subtitle, string summary, string detail)
        {
            this.title = title;
            this.subtitle = subtitle;
            this.summary = summary;
            this.detail = detail;
            code = string.Empty;
            unit = string.Empty;
            note = string.Empty;
        }

        /// <summary>
        /// Parameter order differs from field order: unit comes before code. For example, passing
        /// "km/h" and then "010D" in those two slots sets Unit to "km/h" and Code to "010D".
        /// </summary>
        internal ItemDetails(string title, string subtitle, string summary, string detail, string unit, string code, string note)
        {
            this.title = title;
            this.subtitle = subtitle;
            this.summary = summary;
            this.detail = detail;
            this.code = code;
            this.unit = unit;
            this.note = note;
        }
    }
}
