/*
 * Plain holder for a mail account, its password and the server host and port, all set after
 * construction.
 */
namespace Prironor.DataModel.Combine
{
    /// <summary>
    /// 邮件发送者
    /// </summary>
    public class MailSender
    {
          public string MailAccount { get; set; }
       public string MailPassword { get; set; }
       public string Host { get; set; }
      public int Port { get; set; }
      /// <summary>
      /// Sets nothing, so the strings stay null and Port stays zero until assigned.
      /// </summary>
      public MailSender()
         {

         }
    }
}
