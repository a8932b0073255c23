/*
 * Holds one registry value's name, kind and data, plus an old kind, old data and a change state
 * when it describes a difference found by RegistryKeyInfos. Equality compares name, kind and a
 * string rendering of the data rather than references, and the hash code is built from the same
 * parts.
 */
using System;
using Microsoft.Win32;
using System.Text;

namespace SharpUtils
{
    public class RegistryValueInfos
    {
        public string name;
        public RegistryValueKind kind;
        public RegistryValueKind oldkind;
        public object data;
        public object olddata;
        public TypeChanged modif;
        /*
		 * Custom comparison that avoid reference check
		 */
        public static bool operator ==(RegistryValueInfos a, RegistryValueInfos b)
        {
            // Same reference is equal; otherwise null on either side is unequal, and the casts to
            // object keep these checks from recursing into this operator.
            if (Object.ReferenceEquals(a, b))
            {
                return true;
            }

            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            bool sameName = (a.name == b.name);
            bool sameKind = (a.kind == b.kind);
            // Data are compared as text, so e.g. two DWord values of 42 both render as 42, and
            // byte or string arrays compare by content rather than by reference.
            bool sameData = (a.GetStringifiedData() == b.GetStringifiedData());
            return sameName && sameKind && sameData;
        }
        public static bool operator !=(RegistryValueInfos a, RegistryValueInfos b)
        {
            return !(a == b);
        }
        public override bool Equals(Object a)
        {
            if (a == null)
                return false;

            RegistryValueInfos other = a as RegistryValueInfos;
            if ((object)other == null)
                return false;

            return (this == other);
        }
        /// <summary>
        /// Built from what Equals compares, so equal objects hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return (name + "\0" + kind + "\0" + GetStringifiedData()).GetHashCode();
        }
        public RegistryValueInfos()
        {
            this.modif = TypeChanged.VAL_NO_CHANGE;
        }
        /// <summary>
        /// Copies every field, with data and olddata by reference, so setting modif on the copy
        /// does not touch the source.
        /// </summary>
        public RegistryValueInfos(RegistryValueInfos val)
        {
            this.kind = val.kind;
            this.name = val.name;
            this.data = val.data;
            this.modif = val.modif;
            this.olddata = val.olddata;
            this.oldkind = val.oldkind;
        }

        /*
		 * Get string representation of the value field
		 */
        public String GetStringifiedData()
        {
            return GetStringifiedData(this.kind, this.data);
        }
        public String GetStringifiedOldData()
        {
            return GetStringifiedData(this.oldkind, this.olddata);
        }
        private static String GetStringifiedData(RegistryValueKind kind, Object data)
        {
            // Null data renders as an empty string, as do kinds without a case below, such as None
            // or Unknown.
            if (data == null)
            {
                return "";
            }

            switch (kind)
            {
                case RegistryValueKind.ExpandString:
                case RegistryValueKind.String:
                    return (String)data;
                case RegistryValueKind.DWord:
                    return ((Int32)data).ToString();
                case RegistryValueKind.QWord:
                    return ((Int64)data).ToString();
                case RegistryValueKind.Binary:
                    // Binary data is decoded as text with the system's default encoding.
                    return Encoding.Default.GetString((byte[])data);
                case RegistryValueKind.MultiString:
                    return String.Join(", ", (String[])data);
                default:
                    return "";
            }
        }

        public enum TypeChanged
        {
            VAL_NO_CHANGE,
            VAL_NEW,
            VAL_MODIFIED,
            VAL_REMOVED
        }
    }
}
