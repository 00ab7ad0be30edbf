/*
 * Checks that the status event provider, created by reflection as the runtime would create it,
 * turns handlers added to _IStatusEvents_Event into sinks advised on a StatusEventSource. The Fire
 * methods of that source then reach those handlers. Each test gets a new source and a new
 * provider, so SinkCount starts at zero. The tests cover argument delivery, out parameters coming
 * back, removal of one handler, removal with none added, and Dispose unadvising everything.
 */
namespace AcrobatWeb2PDF.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using AcrobatWeb2PDF.Stubs;
    using Xunit;
    
    
    public class StatusEventsTests
    {
        
        private readonly StatusEventSource acrobat = new StatusEventSource();
        
        private readonly _IStatusEvents_Event status;
        
        public StatusEventsTests()
        {
            // as the runtime does for a status object: the provider named by the event interface
            ComEventInterfaceAttribute eventInterface = ((ComEventInterfaceAttribute)(Attribute.GetCustomAttribute(typeof(_IStatusEvents_Event), typeof(ComEventInterfaceAttribute))));
            // The provider type is internal, so the binding flags admit a non-public constructor.
            // The source is passed as its only argument, in the role of the connection point
            // container.
            status = ((_IStatusEvents_Event)(Activator.CreateInstance(eventInterface.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { acrobat }, null)));
        }
        
        [Fact]
        public void EachEventReachesItsHandlerWithItsArguments()
        {
            List<string> received = new List<string>();
            // The raw int is cast back to StatusState so the recorded text shows the enum name.
            status.SetState += delegate(int state) { received.Add("SetState " + (StatusState)state); };
            status.PushError += delegate(object errorInfo) { received.Add("PushError " + errorInfo); };
            status.OnDone += delegate(int doneFlags) { received.Add("OnDone " + doneFlags); };
            
            acrobat.FireSetState(StatusState.StatusState_Converting);
            acrobat.FirePushError("404");
            // The handler receives the flags as a plain int, and the assertion expects 3 for these
            // two combined.
            acrobat.FireOnDone(StatusOnDoneFlags.StatusOnDoneFlags_NewDoc | StatusOnDoneFlags.StatusOnDoneFlags_PagesAdded);
            
            Assert.Equal(new[] { "SetState StatusState_Converting", "PushError 404", "OnDone 3" }, received);
        }
        
        [Fact]
        public void RequestAuthenticationHandsBackTheHandlersCredentials()
        {
            string askedServer = null, askedRealm = null;
            // This adds a further sink, so the source's loop meets one that sets no credentials.
            // Because the source keeps the first non-null username, the answer still comes from
            // the handler below.
            status.OnDone += delegate(int doneFlags) { };
            status.RequestAuthentication += delegate(string server, string realm, out string pUsername, out string pPassword)
            {
                askedServer = server;
                askedRealm = realm;
                pUsername = "jdoe";
                pPassword = "s3cret";
            };
            
            string username, password;
            acrobat.FireRequestAuthentication("www.example.com", "Intranet", out username, out password);
            
            Assert.Equal("www.example.com", askedServer);
            Assert.Equal("Intranet", askedRealm);
            Assert.Equal("jdoe", username);
            Assert.Equal("s3cret", password);
        }
        
        [Fact]
        public void RemovingAHandlerStopsItsCallsWhileTheOthersGoOn()
        {
            int removedCalls = 0, keptCalls = 0;
            _IStatusEvents_SetStateEventHandler removed = delegate(int state) { removedCalls++; };
            status.SetState += removed;
            status.SetState += delegate(int state) { keptCalls++; };
            
            // Removal matches this delegate instance. SinkCount of 1 afterwards shows each handler
            // had its own sink and only that one was unadvised.
            status.SetState -= removed;
            acrobat.FireSetState(StatusState.StatusState_Saved);
            
            Assert.Equal(0, removedCalls);
            Assert.Equal(1, keptCalls);
            Assert.Equal(1, acrobat.SinkCount);
        }
        
        [Fact]
        public void RemovingAHandlerBeforeAnyWasAddedDoesNothing()
        {
            // This anonymous delegate was never added, so the removal finds nothing. The test
            // passes when it neither throws nor leaves a sink.
            status.OnDone -= delegate(int doneFlags) { };
            
            Assert.Equal(0, acrobat.SinkCount);
        }
        
        [Fact]
        public void DisposeUnadvisesEverySink()
        {
            int calls = 0;
            status.SetState += delegate(int state) { calls++; };
            status.OnDone += delegate(int doneFlags) { calls++; };
            
            ((IDisposable)(status)).Dispose();
            acrobat.FireSetState(StatusState.StatusState_Saved);
            acrobat.FireOnDone(StatusOnDoneFlags.StatusOnDoneFlags_DocUpdated);
            
            // Zero sinks and zero calls show that Dispose unadvised both handlers' sinks, so
            // neither fire reached them.
            Assert.Equal(0, acrobat.SinkCount);
            Assert.Equal(0, calls);
        }
    }
}
