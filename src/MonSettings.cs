namespace monitor
{
    public class MonSettings
    {
        private string serverAddress;
        public string ServerAddress
        {
            get { return serverAddress; }
            set { serverAddress = value; }
        }

        private int serverPort;
        public int ServerPort
        {
            get { return serverPort; }
            set { serverPort = value; }
        }

        public MonSettings(string appName, string appIconResName, string appCopyright,
            string serverAddress, int serverPort, int sessionTimeoutMs, int messagesPollIntervalMs, int statisticsPollIntervalMs,
            int clearMessagesLineCount, System.Globalization.CultureInfo cultureInfo)

        {
            this.AppName = appName;
            this.AppIconResName = appIconResName;
            this.AppCopyright = appCopyright;
            this.serverAddress = serverAddress;
            this.serverPort = serverPort;
            // Values are stored as given, with no range check, so zero or negative numbers pass
            // through unchanged.
            this.sessionTimeoutMs = sessionTimeoutMs;
            this.messagesPollIntervalMs = messagesPollIntervalMs;
            this.statisticsPollIntervalMs = statisticsPollIntervalMs;
            this.clearMessagesLineCount = clearMessagesLineCount;
            this.cultureInfo = cultureInfo;
        }

        public string GetServerUri()
        {
            return "http://" + ServerAddress + ":" + ServerPort;
        }

        // Private data members
        private int sessionTimeoutMs;
        private int messagesPollIntervalMs;
        private int statisticsPollIntervalMs;
        private int clearMessagesLineCount;
        private System.Globalization.CultureInfo cultureInfo;

        /// <summary>
        /// Only the constructor assigns these three, because their setters are private.
        /// </summary>
        public string AppName { get; private set; }
        public string AppIconResName { get; private set; }
        public string AppCopyright { get; private set; }

        public int SessionTimeoutMs { get { return sessionTimeoutMs; }
            set { sessionTimeoutMs = value; }
        }

        public int MessagesPollIntervalMs { get { return messagesPollIntervalMs;}
            set { messagesPollIntervalMs = value; }
        }

        public int StatisticsPollIntervalMs { get { return statisticsPollIntervalMs; }
            set { statisticsPollIntervalMs = value; }
        }

        public int ClearMessagesLineCount { get { return clearMessagesLineCount; }
            set { clearMessagesLineCount = value; }
        }

        public System.Globalization.CultureInfo CultureInfo
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }
    }
}
