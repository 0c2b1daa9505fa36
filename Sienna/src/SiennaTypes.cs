// program modes: NORMAL = network interface connected, DEMO = no network interface
public enum ProgramMode
{
    NORMAL,
    DEMO
}

// domain identity (id_low = domain_id_low, id_high = nv_selector_hi, id_random = nv_selector_lo)
public struct sienna_domain
{
    public byte id_low;
    public byte id_high;
    public byte id_random;
}

// parameters of the periodic communication test of one group (periods in minutes)
public struct comm_test_struct
{
    public byte grpAddr;
    /// <summary>
    /// Both periods are ints in minutes. A default struct has both at 0 and active false.
    /// </summary>
    public int onPeriod;
    public int offPeriod;
    public bool active;
}

public struct central_cmd_struct
{
    public byte cmd;
}

public struct response_struct
{
    public byte eAddr;
    public byte grpAddr;
    /// <summary>
    /// False in a default struct, so a response counts only once this is set explicitly.
    /// </summary>
    public bool response_rcvd;
}

// argument of the background worker that sends NID messages
public struct send_msg_struct
{
    public WelsaTro.CSiennaDevice device;
    public byte cmd;
    public byte swPos;
    public byte gAddr;
    public byte eAddr;
    public byte timerValue;
    public byte setdimlimits;
    public byte setdimmerparameters;
    public byte setdimmerspeed;
}

public delegate void SiennaMsgEventHandler(nid_struct nid, pid_struct pid, nv_update_struct nv, exp_msg_struct msg);
