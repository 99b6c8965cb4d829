namespace QUABERIX.Common.Models {
    /// <summary>
    /// Describes one piece of a static file transfer. ErrorNo sits next to the file fields, so a
    /// reply can carry an error code as well as file data.
    /// </summary>
    public class StaticFileInfo {
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo {
            get;
            set;
        }

        /// <summary>
        /// 文件类型
        /// </summary>
        public FileType FileType {
            get;
            set;
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName {
            get;
            set;
        }

        /// <summary>
        /// CRC检验值
        /// </summary>
        public int CRC {
            get;
            set;
        }

        /// <summary>
        /// 文件偏移值
        /// </summary>
        public long FileOffset {
            // This is a long while FileLength is an int, so an offset can point past the int range
            // even though one piece cannot be that big.
            get;
            set;
        }

        /// <summary>
        /// 文件长度
        /// </summary>
        public int FileLength {
            // Holds the length as a plain int. Nothing here checks it against OriginalData or CRC.
            get;
            set;
        }

        /// <summary>
        /// 原始数据
        /// </summary>
        public string OriginalData {
            get;
            set;
        }
    }
}
