/// <summary>
/// Holds one node's type string, label and addressing bytes (low domain ID, group address, element
/// address and the high and low network-variable selector bytes), plus a data-transfer flag. Every
/// value is exposed through a plain get/set property with no validation.
/// </summary>
public class CSiennaNode
{
    //declarations
    public string m_nodeType;
    private byte m_domain_id_low;
    private byte m_nv_selector_hi;
    private byte m_nv_selector_lo;
    private byte m_group_addr;
	private byte m_element_addr;
    private string m_label;    
    private bool m_dataTransferActive;

    /// <summary>
    /// The type string is fixed here, and Init then gives every other field its starting value.
    /// </summary>
    public CSiennaNode(string nodeType)
    {
        m_nodeType = nodeType;
        Init();
    }

    //public methods

    public string nodeLabel
    {
        get
        {
            return m_label;
        }
        set
        {
            m_label = value;
        }
    }
    public byte domain_id_low
    {
        get
        {
            return m_domain_id_low;
        }
        set
        {
            m_domain_id_low = value;
        }
    }
    public byte nv_selector_hi
    {
        get
        {
            return m_nv_selector_hi;
        }
        set
        {
            m_nv_selector_hi = value;
        }
    }
    public byte nv_selector_lo
    {
        get
        {
            return m_nv_selector_lo;
        }
        set
        {
            m_nv_selector_lo = value;
        }
    }
    public byte group_addr
    {
        get
        {
            return m_group_addr;
        }
        set
        {
            m_group_addr = value;
        }
    }
    public byte element_addr
    {
        get
        {
            return m_element_addr;
        }
        set
        {
            m_element_addr = value;
        }
    }
    public bool dataTransferActive
    {
        get
        {
            return m_dataTransferActive;
        }
        set
        {
            m_dataTransferActive = value;
        }
    }
    /// <summary>
    /// Resets the label to an empty string, every address and selector byte to 0, and the transfer
    /// flag to false, so a new node starts with no address set.
    /// </summary>
    private void Init()
    {
        m_label = "";
        m_domain_id_low = 0;
        m_nv_selector_hi = 0;
        m_nv_selector_lo = 0;
        m_group_addr = 0;
        m_element_addr = 0;
        m_dataTransferActive = false;
    }
}
