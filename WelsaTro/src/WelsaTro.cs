/*
 * Defines channel types that extend CSiennaDevice, a singleton stack of event handlers that runs
 * when the application domain unloads or the process exits, an exception type, and plain
 * byte-field structs. The channel subclasses take an owner device and an instance id in their
 * constructors and expose getter-only byte properties. The handler stack is filled through
 * AddHandler, and each handler is run under the same lock once the runtime raises either event.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace WelsaTro
{
    /// <summary>
    /// Adds a channel index on top of CSiennaDevice; the setter stores any int with no range check.
    /// </summary>
    public class CSiennaChannel : CSiennaDevice
    {
        protected int m_channel_index;

        public int channel_index
        {
            get { return m_channel_index; }
            set { m_channel_index = value; }
        }

        public CSiennaChannel()
        {
        }
    }

    public class CSiennaPLChannel : CSiennaChannel
    {

        #region " PROPERTIES "
        private CSiennaDevice m_owner;
        private byte m_function_number;
        public byte function_number
        {
            get { return m_function_number; }
        }
        #endregion

        #region " CONSTRUCTOR "
        /// <summary>
        /// Assigns m_instance_id, which is not declared in this class, and keeps the owner
        /// reference in a private field without a null check.
        /// </summary>
        public CSiennaPLChannel(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
        }
        #endregion

        private void Init()
        {
        }
    }

    public class CSiennaRFChannel : CSiennaChannel
    {
        //
        // Constructor
        //
        public CSiennaRFChannel()
        {
        }
    }

    public class CSiennaRFEChannel : CSiennaChannel
    {
        #region " PROPERTIES "
        private CSiennaDevice m_owner;

        private byte m_rfid_byte3;
        public byte rfid_byte3
        {
            get { return m_rfid_byte3; }
        }

        private byte m_rfid_byte2;
        public byte rfid_byte2
        {
            get { return m_rfid_byte2; }
        }

        private byte m_rfid_byte1;
        public byte rfid_byte1
        {
            get { return m_rfid_byte1; }
        }

        private byte m_rfid_byte0;
        public byte rfid_byte0
        {
            get { return m_rfid_byte0; }
        }

        private byte m_function_number;
        public byte function_number
        {
            get { return m_function_number; }
        }
        #endregion
        #region " CONSTRUCTOR "

        /// <summary>
        /// Same pattern as the power-line channel; the four RFID bytes are exposed through separate
        /// getter-only properties numbered 3 down to 0.
        /// </summary>
        public CSiennaRFEChannel(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
        }
        #endregion

        private void Init()
        {
        }
    }
}

namespace CrtImplementationDetails
{
    /// <summary>
    /// Keeps the handlers on a non-generic Stack, so its entries are objects that are cast back to
    /// EventHandler when run.
    /// </summary>
    internal class ModuleUninitializer : System.Collections.Stack
    {
        // Methods
        [System.Security.SecuritySafeCritical]
        internal void AddHandler(System.EventHandler handler)
        {
            // lockTaken is set by Monitor.Enter only once the lock is held, so the finally block
            // releases the lock only if it was actually acquired.
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                System.Threading.Monitor.Enter(@lock, ref lockTaken);
                // Prepares the handler before it is stored; Push puts the newest handler on top of
                // the stack.
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }

        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // One delegate is attached to both events, and the stack is never popped, so every
            // event that fires runs all stored handlers again.
            System.EventHandler value = new System.EventHandler(this.SingletonDomainUnload);
            System.AppDomain.CurrentDomain.DomainUnload += value;
            System.AppDomain.CurrentDomain.ProcessExit += value;
        }

        // Fields
        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;
        [System.Security.SecurityCritical]
        static ModuleUninitializer() { ModuleUninitializer.@lock = new object(); ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer(); }
        [System.Security.SecurityCritical]
        [System.Runtime.ConstrainedExecution.PrePrepareMethod]
        private void SingletonDomainUnload(object source, System.EventArgs arguments)
        {
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                System.Threading.Monitor.Enter(@lock, ref lockTaken);
                // A Stack enumerates from the top down, so handlers run newest first: if A and
                // then B were added, B runs before A. If a handler throws, the ones after it do
                // not run, but the finally blocks still dispose the enumerator and release the
                // lock.
                System.Collections.IEnumerator enumerator = this.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        (((System.EventHandler)(enumerator.Current))).Invoke(source, arguments);
                    }
                }
                finally
                {
                    // The non-generic IEnumerator does not have to implement IDisposable, so the
                    // as-cast and null check decide whether Dispose is called.
                    IDisposable disposable = enumerator as System.IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }
    }

    [System.Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception
    {

        // Methods
        public OpenMPWithMultipleAppdomainsException()
            : base()
        {
        }
        /// <summary>
        /// Deserialization uses this constructor to rebuild the exception from SerializationInfo.
        /// </summary>
        protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }



}
public struct channel_addr
{

    public byte addr_g;
    public byte addr_e;
}
public struct channel_data
{

    public byte addr_g;
    public byte addr_e;
    public byte event_id;
}
/// <summary>
/// Six separate byte fields, not an array, keep the struct a fixed-size value type with no heap
/// reference.
/// </summary>
public struct nid_structs
{
    public byte nid_bit0;
    public byte nid_bit1;
    public byte nid_bit2;
    public byte nid_bit3;
    public byte nid_bit4;
    public byte nid_bit5;
}
public struct pl_channel_data
{

    public byte byte0;
    public byte byte1;
    public byte byte2;
    public byte byte3;
}
public struct rfe_channel_data
{

    public byte byte0;
    public byte byte1;
    public byte byte2;
    public byte byte3;
    public byte byte4;
    public byte byte5;
    public byte byte6;
    public byte byte7;
}
