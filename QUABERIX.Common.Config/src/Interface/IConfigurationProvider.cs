namespace QUABERIX.Common.Config.Interface
{
    /// <summary>
    /// 配置提供者
    /// </summary>
    public interface IConfigurationProvider
    {
        string ConfigurationSection { get; set; }

        string EncryptionKey { get; set; }

        void Initialize();

        T GetConfig<T>(string key);

        void SetConfig<T>(string key, T value);

        bool IsConfigExist(string key);

        void Encrypt(string value);

        void Decrypt(string value);
    }
}
