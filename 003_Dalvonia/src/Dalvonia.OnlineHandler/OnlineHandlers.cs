using System.Collections.Generic;
using Dalvonia.CommonTypes;

namespace Dalvonia.OnlineHandler
{
    /// <summary>Changes the account's e-mail to the one given by <see cref="SetNewEmail"/>.</summary>
    public class ChangeEmail : OnlineHandlerBase
    {
        string m_sNewEmail = string.Empty;

        protected override string ActionName { get { return "ChangeEmail"; } }

        public void SetNewEmail(string sNewEmail)
        {
            m_sNewEmail = sNewEmail ?? string.Empty;
        }

        protected override void AddFields(Dictionary<string, string> oFields)
        {
            oFields["NewEmail"] = m_sNewEmail;
        }
    }

    /// <summary>Asks which server serves the account (the answer's Message/Region: ServerURL, SourcID).</summary>
    public class GetServerURL : OnlineHandlerBase
    {
        protected override string ActionName { get { return "GetServerURL"; } }
    }

    /// <summary>Asks for the account's user, account, plan and machine details (the answer's Message/root).</summary>
    public class GetUserMachinesInfo : OnlineHandlerBase
    {
        protected override string ActionName { get { return "GetUserMachinesInfo"; } }
    }

    /// <summary>Asks the server to send the account's confirmation e-mail again.</summary>
    public class ResendAuthenticationEmail : OnlineHandlerBase
    {
        protected override string ActionName { get { return "ResendAuthenticationEmail"; } }
    }

    /// <summary>Sets (<see cref="IsSet"/>) or clears one bit (<see cref="FlagNumber"/>) of the computer's flags on the server.</summary>
    public class UpdateMachineFlags : OnlineHandlerBase
    {
        public long FlagNumber { get; set; }

        public bool IsSet { get; set; }

        protected override string ActionName { get { return "UpdateMachineFlags"; } }

        protected override void AddFields(Dictionary<string, string> oFields)
        {
            oFields["FlagNumber"] = FlagNumber.ToString();
            oFields["IsSet"] = IsSet ? "1" : "0";
        }
    }
}
