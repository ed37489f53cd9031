/*
 * Holds whether mail may be sent when the concurrent-user limit is reached, and the list of
 * addresses to notify. Both are saved as JSON under MaxConcurrentUsersReachedSettings through the
 * base Save.
 */
namespace ZenlaNia.Citavi.Settings
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Net.Mail;
    using Resources;

    #endregion

    public class ConcurrentUsersExceededSettings : BaseDbServerSettings
    {
        #region Variables

        private List<string> _mailAddresses = new List<string>();

        #endregion

        #region Properties

        public override string Name => DbServerSettingNames.MaxConcurrentUsersReachedSettingName;

        public bool AllowSendMail { get; set; }
        public IEnumerable<string> MailAddresses => _mailAddresses;

        #endregion

        #region Methods

        public void AddMail(string mail)
        {
            if (_mailAddresses.Contains(mail))
                throw new InvalidOperationException(Strings.EmailAddressDuplicate.FormatString(mail));

            if (!StringUtility.IsValidEmail(mail))
                throw new ArgumentException(Strings.EmailAddressInvalid.FormatString(mail));

            _mailAddresses.Add(mail);
        }

        public void RemoveMail(string mail)
        {
            if (_mailAddresses.Contains(mail)) _mailAddresses.Remove(mail);
        }

        public void ClearMails()
        {
            _mailAddresses.Clear();
        }

        #endregion
    }
}
