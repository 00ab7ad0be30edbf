/*
 * Hooks managed handlers to a status event source through the event provider class named by
 * _IStatusEvents_Event, then fires state, error, authentication and completion events and prints
 * what each handler receives. SinkCount shows how many sinks stay advised after one handler is
 * removed and after the provider is disposed.
 */
namespace AcrobatWeb2PDF.Example
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using AcrobatWeb2PDF.Stubs;
    
    
    /// <summary>
    /// Follows the status events of a conversion, with the stand-in in the place of Acrobat's status object.
    /// </summary>
    public class Program
    {
        
        public static void Main()
        {
            StatusEventSource acrobat = new StatusEventSource();
            
            // The runtime's part: the event provider that _IStatusEvents_Event names, over the status object.
            ComEventInterfaceAttribute eventInterface = ((ComEventInterfaceAttribute)(Attribute.GetCustomAttribute(typeof(_IStatusEvents_Event), typeof(ComEventInterfaceAttribute))));
            // NonPublic is in the binding flags so a constructor that is not public can be found;
            // the source goes in as the one constructor argument, the container on which
            // FindConnectionPoint is asked for _IStatusEvents.
            _IStatusEvents_Event status = ((_IStatusEvents_Event)(Activator.CreateInstance(eventInterface.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { acrobat }, null)));
            
            // The caller's part.
            _IStatusEvents_SetStateEventHandler onSetState = delegate(int state)
            {
                // Casting to StatusState prints the member name; a value with no member prints as
                // its number.
                Console.WriteLine("SetState: " + ((StatusState)(state)));
            };
            // The delegate is kept in a variable so the same instance can be removed later.
            status.SetState += onSetState;
            status.PushError += delegate(object errorInfo)
            {
                Console.WriteLine("PushError: " + errorInfo);
            };
            status.RequestAuthentication += delegate(string server, string realm, out string pUsername, out string pPassword)
            {
                Console.WriteLine("RequestAuthentication: server " + server + ", realm " + realm);
                // Both out parameters must be set; FireRequestAuthentication returns the first
                // non-null user name any sink gives.
                pUsername = "jdoe";
                pPassword = "s3cret";
            };
            status.OnDone += delegate(int doneFlags)
            {
                Console.WriteLine("OnDone: " + FlagNames(doneFlags));
            };
            
            Console.WriteLine("-- the stand-in converts http://www.example.com/");
            acrobat.FireSetState(StatusState.StatusState_Downloading);
            acrobat.FireSetState(StatusState.StatusState_Converting);
            string username, password;
            acrobat.FireRequestAuthentication("www.example.com", "Intranet", out username, out password);
            Console.WriteLine("  answered: user name " + username + ", password " + password);
            acrobat.FirePushError("404 Not Found: http://www.example.com/logo.png");
            acrobat.FireOnDone(StatusOnDoneFlags.StatusOnDoneFlags_NewDoc | StatusOnDoneFlags.StatusOnDoneFlags_PagesAdded);
            
            status.SetState -= onSetState;
            Console.WriteLine("-- SetState handler removed, " + acrobat.SinkCount + " sinks still advised");
            acrobat.FireSetState(StatusState.StatusState_Saved);
            acrobat.FireOnDone(StatusOnDoneFlags.StatusOnDoneFlags_DocUpdated);
            
            ((IDisposable)(status)).Dispose();
            Console.WriteLine("-- provider disposed, " + acrobat.SinkCount + " sinks advised");
        }
        
        /// <summary>
        /// Joins with " | " the names of all flags whose bits are all set in doneFlags; returns an
        /// empty string when none match.
        /// </summary>
        private static string FlagNames(int doneFlags)
        {
            string names = "";
            foreach (StatusOnDoneFlags flag in Enum.GetValues(typeof(StatusOnDoneFlags)))
            {
                // A flag of value zero would pass the bit test for every input, so it is skipped.
                if (flag != StatusOnDoneFlags.StatusOnDoneFlags_Uninitialized && flag != 0 && (doneFlags & ((int)(flag))) == ((int)(flag)))
                {
                    names += (names.Length > 0 ? " | " : "") + flag;
                }
            }
            return names;
        }
    }
}
