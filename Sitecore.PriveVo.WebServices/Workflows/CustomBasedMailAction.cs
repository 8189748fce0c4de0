/*
 * Builds and sends an HTML notification email from a mail template item, read in the current
 * user's content language when that version exists. Recipients come from
 * GetNextStateNotificationEmails, or from the template's To field when that returns nothing.
 */
using System;
using System.Net.Mail;
using System.Text;
using System.Web;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.Pipelines;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.WebServices.Logging;
using Sitecore.SecurityModel;
using Sitecore.Text;
using Sitecore.Web;
using Sitecore.Workflows;
using Sitecore.Workflows.Simple;
using log4net.spi;
using Sitecore.Data.Managers;

namespace Sitecore.PriveVo.WebServices.Workflows
{
    public class CustomMailAction : ExtendedMailAction
    {
        public override void Process(WorkflowPipelineArgs args)
        {
            try
            {
                CreateContext(args);
                var processorItem = args.ProcessorItem.InnerItem;

                // The trimmed profile content language is looked up by name. If the name is
                // unknown the lookup yields null, and the default language is used instead.
                var language = LanguageManager.GetLanguage(Sitecore.Context.User.Profile.ContentLanguage.Trim()) ??
                               LanguageManager.DefaultLanguage;
                var mailTemplateItem = SitecoreHelper.GetItem(processorItem.ID, language);
                // If there is no item in that language, the processor item itself supplies the
                // fields.
                if (mailTemplateItem == null)
                    mailTemplateItem = processorItem;

                string stateNotificationEmails = GetNextStateNotificationEmails(args);

                var mail = new MailMessage
                    {
                        IsBodyHtml = true,
                        From = new MailAddress(ProcessFieldValue("From", mailTemplateItem)),
                        Subject = ProcessFieldValue("Subject", mailTemplateItem),
                    };

                // A non-empty state result replaces the To field entirely. The two sources are
                // never combined.
                mail.To.Add(string.IsNullOrEmpty(stateNotificationEmails) ? ProcessFieldValue("To", mailTemplateItem) : stateNotificationEmails);

                var body = new StringBuilder();
                body.Append(GetMessage("Header", mailTemplateItem));
                body.Append(ProcessFieldValue("Message Body", mailTemplateItem));
                body.Append(GetMessage("Footer", mailTemplateItem));

                mail.Body = body.ToString();
                // The parameterless client takes its host and port from the application's mail
                // settings configuration.
                var client = new SmtpClient();
                client.Send(mail);
            }
            catch (Exception ex)
            {
                // Any failure, from address parsing to sending, is logged at error level and
                // swallowed, so Process returns normally.
                LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, Level.ERROR);
            }
        }
    }
}
