// Stand-in for the maker's LR.App library: only the members of CmdLineApp and AppConfig that
// TouchW calls.
using System;
using LR.Windows.Forms;

namespace LR.App
{
    /// <summary>
    /// The arguments that the application was started with.
    /// </summary>
    public class AppConfig
    {
        public readonly string[] Args;

        public AppConfig(string[] args) {
            this.Args = args;
        }
    }

    /// <summary>
    /// Base of an application: Enter makes the configuration from the arguments and runs Main.
    /// </summary>
    public abstract class CmdLineApp
    {
        public readonly string APP_NAME;
        protected AppConfig m_config;
        private bool m_console;

        protected CmdLineApp(bool console) {
            this.m_console = console;
            this.APP_NAME = this.GetType().Assembly.GetName().Name;
        }

        protected abstract int Main();

        public int Enter(string[] args) {
            try {
                this.m_config = new AppConfig(args);
                return this.Main();
            } catch (Exception e) {
                if (this.m_console) {
                    Console.Error.WriteLine(e.Message);
                } else {
                    MsgBox.Error(e.Message);
                }
                return 1;
            }
        }
    }
}
