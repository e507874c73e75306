/*
 * Serializable profile record in which every field except verified is a string, age and id
 * included. Its fields are public and the struct is marked Serializable, so field-name-based
 * serializers can fill it, and renaming a field changes its serialized name.
 */
using System;

namespace Zalvevex
{
    [Serializable]
    public struct FBData
    {
        public string email;
        public string age;
        public string gender;
        public string pictureUrl;
        public string coverUrl;
        public string name;
        public string firstName;
        public string lastName;
        public string link;
        public string locale;
        public string timezone;
        public string updatedTime;
        public bool verified;
        public string id;
    }
}
