/*
 * Collects every cookie in a CookieContainer. It reads the container's private m_domainTable
 * hashtable through reflection, then the private m_list sorted list of each domain entry, and
 * flattens the CookieCollection values into one list. It depends on those non-public field names
 * and types existing in the runtime's CookieContainer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Net;

namespace QUABERIX.Core
{
    public static class CookieExtension
    {
        public static List<Cookie> GetAllCookies(this CookieContainer container)
        {
            var c = new List<Cookie>();
            foreach (var domain in ((Hashtable)container.GetType().InvokeMember("m_domainTable", BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.Instance, null, container, new object[] { })).Values)
            {
                foreach (var cookies in ((SortedList)domain.GetType().InvokeMember("m_list", BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.Instance, null, domain, new object[] { })).Values)
                {
                    foreach (Cookie cookie in (CookieCollection)cookies)
                    {
                        c.Add(cookie);
                    }
                }
            }
            return c;
        }
    }
}
