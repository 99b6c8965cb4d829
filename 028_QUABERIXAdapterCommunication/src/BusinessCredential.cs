using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;

namespace QUABERIX.Adapter.Communication
{

    /// <summary>
    /// Business credential
    /// Explanation:
    /// 1. User already sign in zalmerel login system
    /// 2. User enter selfservice module
    /// 3. show login form with the zalmerel seesion information which usually be contained in self service url, e.g. operator_code,org_code... etc.
    /// 4. We use business credential to generate a Credential object to stand for the current user.
    /// </summary>
    public class BusinessCredential
    {

        /// <summary>
        /// zalmerel operator number
        /// </summary>
        public string OperatorCode { get; set; }

        /// <summary>
        /// zalmerel operator name
        /// </summary>
        public string OperatorName { get; set; }

        /// <summary>
        /// nick name in zalmerel system
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// user type e.g. Clinic / Factory / General
        /// </summary>
        public string UserType { get; set; }

        /// <summary>
        /// org code
        /// </summary>
        public string OrgCode { get; set; }

        /// <summary>
        /// org name
        /// </summary>
        public string OrgName { get; set; }

        /// <summary>
        /// user token for permission module
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// Only the parameterless constructor creates this list; the query-string constructor
        /// leaves it null.
        /// </summary>
        public List<BusinessPermission> Permissions { get; set; }

        /// <summary>
        /// Like Permissions, this is created only by the parameterless constructor.
        /// </summary>
        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        /// Create object without any arguments
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BusinessCredential()
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
            Permissions = new List<BusinessPermission>();
            this.CookieContainer = new CookieContainer();
        }

        /// <summary>
        /// Create object with query string (key=value pairs joined by '&amp;')
        /// </summary>
        /// <param name="param"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BusinessCredential(string param)
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
            // param must not be null, or Split throws. An empty string yields one empty pair,
            // which is skipped, so every property stays null.
            foreach (string k in param.Split('&'))
            {
                // Key and value are unescaped after splitting, so an escaped '&' or '=' inside a
                // value survives. A raw '=' in a value gives more than two parts, and that pair is
                // dropped.
                string[] p = Array.ConvertAll(k.Split('='), s => Uri.UnescapeDataString(s));
                // Pairs without exactly one '=' are ignored, and so are unknown keys. A repeated
                // key keeps its last value.
                if (p.Length == 2)
                {
                    string key = p[0];
                    // These key indices are the same ones GetCredential uses for its JSON field
                    // names, so both sources fill the same properties.
                    if (key == cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(0))
                    {
                        this.OperatorCode = p[1];
                    }
                    else if (key == cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(30))
                    {
                        this.OperatorName = p[1];
                    }
                    else if (key == cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(60))
                    {
                        this.NickName = p[1];
                    }
                    else if (key == cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(82))
                    {
                        this.UserType = p[1];
                    }
                    else if (key == cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(104))
                    {
                        this.OrgCode = p[1];
                    }
                    else if (key == cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(124))
                    {
                        this.OrgName = p[1];
                    }
                    else if (key == cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(144))
                    {
                        this.UserToken = p[1];
                    }
                }
            }
            // This runs after the loop, so key order in the query does not matter. Either of two
            // org codes is replaced by one fixed code and name, which also overwrites any OrgName
            // given in the query.
            if (this.OrgCode == cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(168) || this.OrgCode == cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(184))
            {
                this.OrgCode = cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(194);
                this.OrgName = cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(208);
            }
        }


    }

}
