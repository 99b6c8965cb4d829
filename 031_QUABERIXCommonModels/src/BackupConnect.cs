/*
 * Holds an IP address string and an integer port as a settable pair with no validation.
 */
namespace QUABERIX.Common.Models {
    public class BackupConnect {
        /// <summary>
        /// IP地址
        /// </summary>
        public string IP {
            get;
            set;
        }

        /// <summary>
        /// 端口
        /// </summary>
        public int Port {
            get;
            set;
        }
    }
}
