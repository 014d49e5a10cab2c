/*
 * Holds the current user's permissions. Each constructor call stores the new object in a static
 * field exposed as OprateAuth1, so the most recent instance wins. Its four permission flags start
 * false until initAuth replaces the array.
 */
using System.Collections;

namespace quarania.hfc.common
{
    public class OprateAuth
    {
        private static OprateAuth oprateAuth;
        private Hashtable _UserDevGrp;
        public bool[] authOPlist;
        public string userName;
        public int UID;
        #region 属性
        public static OprateAuth OprateAuth1
        {
            get { return oprateAuth; }
            set { oprateAuth = value; }
        }

        public Hashtable UserDevGrp
        {
            get { return _UserDevGrp; }
            set { _UserDevGrp = value; }
        }
        #endregion

        public OprateAuth()
        {
            oprateAuth = this;
            authOPlist = new bool[4];
            authOPlist[0] = false;
            authOPlist[1] = false;
            authOPlist[2] = false;
            authOPlist[3] = false;
            userName = "未知 ";
            UID = 0;

        }

        public void initAuth(bool[] list)
        {
            // Keeps the caller's array reference itself, without a copy or a length check.
            authOPlist = list;
        }
    };
}
