/*
 * Holds one record read from a pipe-delimited string of sixteen fields, converting the identifier,
 * date and version fields to their types as it reads them. The constructor takes the fields by
 * position, and ToString puts most of them back into one formatted string. A parameterless
 * constructor also lets the record be filled property by property.
 */
using System;

namespace com.cynotec.OBDNow
{
    class PurchaseRecord
    {
        public string RecordKey { get; set; }
        public Guid SessionId { get; set; }
        public Guid DeviceId { get; set; }
        public Guid UserId { get; set; }
        public Guid ProfileId { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string Status { get; set; }
        public string Note { get; set; }
        public string Remarks { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public int Version { get; set; }
        public string Comment { get; set; }
        public string Footer { get; set; }

        public override string ToString()
        {
            return string.Format("Domain: {0}; Id: {1}; AccessTokenId: {2}; RefreshTokenId: {3}; UserId: {4}; Email: {5}; FullName: {6}; FirstName: {7}; LastName:{8}; Link: {9}; ExpiresIn: {10}; IssuedDate: {11}; RefreshCount: {12}; AccessToken: {13}; RefreshToken: {14}", RecordKey, SessionId, DeviceId, UserId, ProfileId, Description, Category, Status, Note, Remarks, CreatedAt, UpdatedAt, Version, Comment, Footer);
        }

        /// <summary>
        /// Splits on '|' and takes fields by position, so there must be at least sixteen fields or
        /// indexing throws. Fields 1 to 4 must be valid GUID text, and field 13 must be an integer.
        /// Fields 11 and 12 are parsed with the current culture, so the same text can read
        /// differently on other devices. Any field after the sixteenth is ignored.
        /// </summary>
        public PurchaseRecord(string userString)
        {
            string[] uarray = userString.Split('|');

            RecordKey = uarray[0];
            SessionId = new Guid(uarray[1]);
            DeviceId = new Guid(uarray[2]);
            UserId = new Guid(uarray[3]);
            ProfileId = new Guid(uarray[4]);
            Label = uarray[5];
            Description = uarray[6];
            Category = uarray[7];
            Status = uarray[8];
            Note = uarray[9];
            Remarks = uarray[10];
            CreatedAt = Convert.ToDateTime(uarray[11]);
            UpdatedAt = Convert.ToDateTime(uarray[12]);
            Version = Convert.ToInt32(uarray[13]);
            Comment = uarray[14];
            Footer = uarray[15];
        }

        /// <summary>
        /// Leaves strings null, GUIDs empty and dates at DateTime.MinValue until they are set.
        /// </summary>
        public PurchaseRecord() { }
    }
}
