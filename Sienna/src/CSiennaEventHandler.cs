// notifies the views about messages sent to the network
public static class CSiennaEventHandler
{
    public static event SiennaMsgEventHandler NvUpdateSentEvent;
    public static event SiennaMsgEventHandler CommandSentEvent;

    public static void NvUpdateSent(nid_struct nid, pid_struct pid, nv_update_struct nv, exp_msg_struct msg)
    {
        // The delegate is copied to a local first, so a handler removed on another thread between
        // the null check and the call cannot cause a NullReferenceException. With no subscribers
        // the call does nothing.
        SiennaMsgEventHandler handler = NvUpdateSentEvent;
        if (handler != null)
        {
            handler(nid, pid, nv, msg);
        }
    }

    public static void CommandSent(nid_struct nid, pid_struct pid, nv_update_struct nv, exp_msg_struct msg)
    {
        // Same pattern as NvUpdateSent, for the command event.
        SiennaMsgEventHandler handler = CommandSentEvent;
        if (handler != null)
        {
            handler(nid, pid, nv, msg);
        }
    }
}
