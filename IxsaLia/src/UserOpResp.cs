/*
 * Declares an enum with two members, OK and ERROR.
 */
using System.Windows.Forms;
using quarania.hfc.common;

namespace IxsaLia
{
    public enum UserOpResp
    {
        /// <summary>
        /// OK is the first member, so it equals zero and is the enum's default value.
        /// </summary>
        OK,
        ERROR
    }
}
