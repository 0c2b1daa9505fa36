/*
 * Saves a device tree shown in a TreeView to an XML file, reads such a file back into a flat list
 * of model objects, and writes a plain-text device listing. On export, exportToXml writes a root
 * element with a version and three XOR-masked domain bytes. saveNode then walks the tree depth
 * first, and saveNodeAttributes turns each node's Tag into attributes chosen by its exact runtime
 * type name. On import, ImportFromFile loads the document and addNode visits it in pre-order, with
 * addNodeAttributes building one object per recognised element, so the list holds each element
 * before its descendants. Neuron ids travel as six dotted decimal bytes through GetNeuronId and
 * the SetNeuronId overloads, and the static m_version is shared state that each import overwrites.
 * The three public methods report most errors in a MessageBox; the one exception is a failure to
 * create the XML writer.
 */
namespace Sienna {

using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using WelsaTro;

// =================================================================================
// -> Handles XML file loading and saving
// =================================================================================
public class CXmlUtil {
	/// <summary>
	/// Holds the version of the last imported file: addNode sets it from the root's version
	/// attribute, or to 1 when that attribute is absent. Being static, it is shared by all callers
	/// and reflects only the most recent import; exportToXml does not read it and writes version 2
	/// regardless.
	/// </summary>
	public static int m_version = 2;

	public CXmlUtil() {
	}

	/// <summary>
	/// Writes the whole tree as indented UTF-8 XML. The root element takes its name from the first
	/// top-level node's text, and the children of every top-level node are written beneath that
	/// single root, so the top-level nodes themselves produce no elements. dataTransferActive is
	/// written with Convert.ToString, giving "True" or "False", which addNode reads back with
	/// Convert.ToBoolean.
	/// </summary>
	public static void exportToXml(TreeView currentTreeView, String fileName, sienna_domain domainId, [MarshalAs(UnmanagedType.U1)] bool dataTransferActive) {
        // The writer is created outside the try block, so if the file cannot be opened or created,
        // the exception goes to the caller instead of to the message box below.
        XmlTextWriter xWriter = new XmlTextWriter(fileName, Encoding.UTF8);
        try {
            int i;
            // Each domain byte is masked by XOR with its own constant, and addNode applies the
            // same constant again to restore it. Example: an id_low of 16 is stored as 16 ^ 185 =
            // 169, and on import 169 ^ 185 = 16. Only the low 8 bits of each id are kept by the
            // mask and the cast.
            byte b0 = (byte)(((int)domainId.id_low & 0xff) ^ 185);
            byte b1 = (byte)(((int)domainId.id_high & 0xff) ^ 143);
            byte b2 = (byte)(((int)domainId.id_random & 0xff) ^ 198);

            xWriter.Formatting = Formatting.Indented;
			xWriter.WriteStartDocument();
			xWriter.WriteStartElement(currentTreeView.Nodes[0].Text);
            // set the file version
            xWriter.WriteAttributeString("version", "2");
            // The attributes are not in field order: domain0 holds the masked id_random, domain1
            // id_low and domain2 id_high. addNode reads domain0 into nv_selector_lo, domain1 into
            // domain_id_low and domain2 into nv_selector_hi of the System node, so any change here
            // has to be matched there.
            xWriter.WriteAttributeString("domain0", Convert.ToString(b2));
            xWriter.WriteAttributeString("domain1", Convert.ToString(b0));
            xWriter.WriteAttributeString("domain2", Convert.ToString(b1));
			xWriter.WriteAttributeString("dataTransfer", Convert.ToString(dataTransferActive));
            // Every top-level node is visited, but only its child collection is passed on, which
            // keeps all written elements inside the one root element opened above.
            for (i = 0; i < currentTreeView.Nodes.Count; i++) {
                saveNode(currentTreeView.Nodes[i].Nodes, xWriter);
                }
            // WriteFullEndElement closes the root with an explicit end tag even when the tree has
            // no children to write.
            xWriter.WriteFullEndElement();
            xWriter.Flush();
			xWriter.Close();
		}
        catch (Exception e) {
            // The writer is also flushed and closed after a failure so the file handle is
            // released; whatever was written before the exception stays in the file.
            xWriter.Flush();
            xWriter.Close();
            // The message joins the name of the method that threw with a localized text and
            // caption from ResourceHelper.
            MessageBox.Show(e.TargetSite.Name + "::" + ResourceHelper.GetString("error_write"), ResourceHelper.GetCaption(), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

    /// <summary>
    /// Loads an XML file in the layout written by exportToXml and returns the objects built from it
    /// in document order, with the System node from the root first. Exceptions from parsing the
    /// XML, or from a missing or non-numeric attribute inside addNodeAttributes, are shown to the
    /// user, and the list is then cleared. Callers therefore receive either the full list or an
    /// empty one.
    /// </summary>
    public static ArrayList ImportFromFile(String fileName) {
			ArrayList deviceArray = new ArrayList();
            try {
                XmlDocument ofileXmlDoc = new XmlDocument();
                // With XmlResolver set to null, Load does not fetch external resources such as a
                // referenced DTD or external entities.
                ofileXmlDoc.XmlResolver = null;
                ofileXmlDoc.Load(fileName);
                XmlNode ofileXmlRoot = ofileXmlDoc.DocumentElement;
                // addNode handles the root itself because the root's parent is the Document node;
                // every other element is handled as a child.
                addNode(ofileXmlRoot, deviceArray);
                }
			catch(Exception e) {
				MessageBox.Show(e.TargetSite.Name + "::" + ResourceHelper.GetString("error_invalid_file"), ResourceHelper.GetCaption(), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
			    deviceArray.Clear();
			    }
    		return(deviceArray);
	    }

    /// <summary>
    /// Writes a human-readable text listing of the tree, headed by the current local date and time
    /// and a blank line. FileMode.Create overwrites an existing file, and FileShare.Read lets other
    /// readers open the file while it is being written. Every exception, including one raised while
    /// opening the file, ends in the message box below.
    /// </summary>
    public static void exportDeviceList(TreeView currentTreeView, String fileName) {
        try {
            FileStream oFileStream;
            oFileStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
			StreamWriter fileWriter = new System.IO.StreamWriter(oFileStream);
            // With AutoFlush on, each Write call passes its text on to the FileStream at once,
            // instead of holding it until Close.
            fileWriter.AutoFlush = true;
            int i;
            DateTime now = DateTime.Now;
            // Both date and time formats follow the current culture, so the header text differs
            // between machines with different settings.
            fileWriter.Write(now.ToShortDateString());
            fileWriter.Write(" / ");
            fileWriter.WriteLine(now.ToShortTimeString());
            fileWriter.WriteLine(" ");
            // As in exportToXml, only the children of each top-level node are listed; the
            // top-level nodes themselves produce no text.
            for (i = 0; i < currentTreeView.Nodes.Count; i++) {
                saveDevice(currentTreeView.Nodes[i].Nodes, fileWriter);
                }
            fileWriter.Flush();
			fileWriter.Close();
            }
        catch (Exception e) {
			MessageBox.Show(e.TargetSite.Name + "::" + ResourceHelper.GetString("error_write"), ResourceHelper.GetCaption(), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

	/// <summary>
	/// Writes one element per node in tnc and recurses into its children depth first, so the XML
	/// nesting mirrors the tree. The element name is the m_nodeType of a CSiennaNode tag, and
	/// "Device" for any other tag type. addNodeAttributes dispatches on exactly these names when
	/// reading the file back.
	/// </summary>
	private static void saveNode(TreeNodeCollection tnc, XmlTextWriter xWriter) {
    TreeNode tn;
    int i = 0;
    // The if around the do-while makes an empty collection write nothing; otherwise the loop runs
    // once for each node, in order.
    if (i < tnc.Count) {
        do {
            tn = tnc[i];
            string nodeType;
            // The check compares the exact runtime type name, so a subclass of CSiennaNode would
            // be written as "Device". A node whose Tag is null throws here, which ends the export
            // in exportToXml's catch.
            if (tn.Tag.GetType().Name.Equals("CSiennaNode")) {
                CSiennaNode nodeObject = (tn.Tag as CSiennaNode);
                nodeType = nodeObject.m_nodeType;
                }
            else {
                nodeType = "Device";
                }

            // Both branches write the start tag, the attributes and a full end tag, and only nodes
            // with children recurse. saveNodeAttributes must run straight after WriteStartElement,
            // because attributes can only be added to an element before any child content is
            // written.
            if (tn.Nodes.Count > 0) {
                xWriter.WriteStartElement(nodeType);
                CXmlUtil.saveNodeAttributes(tn, xWriter);
                CXmlUtil.saveNode(tn.Nodes, xWriter);
                xWriter.WriteFullEndElement();
                }
            else {
                xWriter.WriteStartElement(nodeType);
                CXmlUtil.saveNodeAttributes(tn, xWriter);
                xWriter.WriteFullEndElement();
                }
            ++i;
        } while (i < tnc.Count);
    }
}

    /// <summary>
    /// Walks the XML tree in pre-order. For the root, it reads the file version and builds the
    /// System node. For each child, it first lets addNodeAttributes add an object for that child
    /// and then recurses, so a parent's object is placed in deviceArray before those of its
    /// descendants.
    /// </summary>
    private static void addNode(XmlNode xn, ArrayList deviceArray) {
        XmlNodeType parentType = xn.ParentNode.NodeType;
        String caption = xn.Name;
        XmlNodeList subNodeList;
        CSiennaNode systemNode;
        XmlNode subNode;
        // Only the document element has the Document node as its parent, so this block runs once
        // per import, before any child is visited.
        if (parentType.Equals(XmlNodeType.Document)) {
            XmlAttribute version = xn.Attributes["version"];
            // A file without a version attribute is treated as version 1. A non-numeric version
            // makes Convert.ToInt32 throw, and ImportFromFile then returns an empty list.
            if (version != null) m_version = Convert.ToInt32(version.Value);
            else m_version = 1;
            systemNode = new CSiennaNode("System");
            systemNode.nodeLabel = caption;
            XmlAttribute domainA = xn.Attributes["domain0"];
            // Each XOR reverses the mask that exportToXml applied with the matching constant. A
            // domain attribute that is absent leaves its System node field untouched.
            if (domainA != null) systemNode.nv_selector_lo = (byte)(Convert.ToInt32(domainA.Value) ^ 198);
            XmlAttribute domainB = xn.Attributes["domain1"];
            if (domainB != null) systemNode.domain_id_low = (byte)(Convert.ToInt32(domainB.Value) ^ 185);
            XmlAttribute domainC = xn.Attributes["domain2"];
            if (domainC != null) systemNode.nv_selector_hi = (byte)(Convert.ToInt32(domainC.Value) ^ 143);
            XmlAttribute dataTransfer = xn.Attributes["dataTransfer"];
            // Convert.ToBoolean accepts "True" or "False" in any letter case, matching what
            // exportToXml writes; any other text throws.
            if (dataTransfer != null) systemNode.dataTransferActive = Convert.ToBoolean(dataTransfer.Value);
            deviceArray.Add(systemNode);
            }
        // Every child node is visited, including text and comment nodes. addNodeAttributes adds
        // nothing for names it does not know, but the children of an unknown element are still
        // visited by the recursive call.
        if (xn.HasChildNodes) {
            subNodeList = xn.ChildNodes;
            int i = 0;
            if (i < subNodeList.Count) {
                do {
                    subNode = xn.ChildNodes.Item(i);
                    CXmlUtil.addNodeAttributes(subNode, deviceArray);
                    CXmlUtil.addNode(subNode, deviceArray);
                    ++i;
                } while (i < subNodeList.Count);
            }
        }
    }

	/// <summary>
	/// Writes the attributes for one tree node, choosing the set by the exact runtime type name of
	/// its Tag: CSiennaNode, then CLonDevice, and otherwise CSiennaDevice. The attribute names
	/// written here are the ones addNodeAttributes looks up, so renaming or dropping a required one
	/// makes newly saved files fail to import.
	/// </summary>
	private static void saveNodeAttributes(TreeNode tn, XmlTextWriter xWriter) {
		String xString;
        object nodeObject = tn.Tag;
        string typeName = nodeObject.GetType().Name;
        // Every CSiennaNode gets name, dAddr, nvSelHi and nvSelLo. Group also writes gAddr, and
        // DevGroup writes gAddr and eAddr; any other node type, such as Domain, stops after the
        // first four, which is what addNodeAttributes expects for it.
        if (typeName.Equals("CSiennaNode")) {
            CSiennaNode cSiennaNode = (CSiennaNode)nodeObject;
            String type = cSiennaNode.m_nodeType;
            xWriter.WriteAttributeString("name", cSiennaNode.nodeLabel);
            String xString4 = Convert.ToString(cSiennaNode.domain_id_low);
            xWriter.WriteAttributeString("dAddr", xString4);
            xString = Convert.ToString(cSiennaNode.nv_selector_hi);
            xWriter.WriteAttributeString("nvSelHi", xString);
            String xString2 = Convert.ToString(cSiennaNode.nv_selector_lo);
            xWriter.WriteAttributeString("nvSelLo", xString2);
            if (type.Equals("Group")) {
                String xString3 = Convert.ToString(cSiennaNode.group_addr);
                xWriter.WriteAttributeString("gAddr", xString3);
                }
            else if (type.Equals("DevGroup")) {
                String xString3 = Convert.ToString(cSiennaNode.group_addr);
                xWriter.WriteAttributeString("gAddr", xString3);
                String xString1 = Convert.ToString(cSiennaNode.element_addr);
                xWriter.WriteAttributeString("eAddr", xString1);
                }
            }
        else if (typeName.Equals("CLonDevice")) {
            CLonDevice nodeDevice = (CLonDevice)nodeObject;
            xWriter.WriteAttributeString("name", nodeDevice.device_label);
            xString = Convert.ToString(nodeDevice.group_id);
            xWriter.WriteAttributeString("gAddr", xString);
            String nodeNid = "";
            nid_structs nid;
            nid = nodeDevice.nid;
            // This builds the same dotted six-byte form that GetNeuronId produces and the
            // SetNeuronId overloads parse.
            nodeNid = String.Concat(Convert.ToString(nid.nid_bit0), ".");
            nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit1), ".");
            nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit2), ".");
            nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit3), ".");
            nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit4), ".");
            nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit5));
            xWriter.WriteAttributeString("neuronId", nodeNid);
            }
        else {
            // Any other Tag type is cast explicitly to CSiennaDevice, which throws
            // InvalidCastException if the tag is not one. string0 holds the concrete type name
            // that selects the extra attributes below.
            CSiennaDevice cSiennaDevice = (CSiennaDevice)nodeObject;
            String string0 = cSiennaDevice.GetType().Name;
            xWriter.WriteAttributeString("name", cSiennaDevice.device_label);
            xString = Convert.ToString(cSiennaDevice.domain_id_low);
            xWriter.WriteAttributeString("dAddr", xString);
            String xString5 = Convert.ToString(cSiennaDevice.nv_selector_hi);
            xWriter.WriteAttributeString("nvSelHi", xString5);
            String string1 = Convert.ToString(cSiennaDevice.nv_selector_lo);
            xWriter.WriteAttributeString("nvSelLo", string1);
            String string2 = Convert.ToString(cSiennaDevice.group_addr);
            xWriter.WriteAttributeString("gAddr", string2);
            String string3 = Convert.ToString(cSiennaDevice.element_addr);
            xWriter.WriteAttributeString("eAddr", string3);
            // CSiennaRF and CSiennaSerial also store a message group address and the master flag,
            // while CSiennaSMN stores only the message group address. addNodeAttributes treats
            // both as optional, so other device types simply omit them.
            if (string0.Equals("CSiennaRF")) {
                string3 = Convert.ToString(((CSiennaRF)cSiennaDevice).msg_group_addr);
                xWriter.WriteAttributeString("mAddr", string3);
                string3 = Convert.ToString(((CSiennaRF)cSiennaDevice).masterDev);
                xWriter.WriteAttributeString("master", string3);
                }
            if (string0.Equals("CSiennaSerial")) {
                string3 = Convert.ToString(((CSiennaSerial)cSiennaDevice).msg_group_addr);
                xWriter.WriteAttributeString("mAddr", string3);
                string3 = Convert.ToString(((CSiennaSerial)cSiennaDevice).masterDev);
                xWriter.WriteAttributeString("master", string3);
                }
            if (string0.Equals("CSiennaSMN")) {
                string3 = Convert.ToString(((CSiennaSMN)cSiennaDevice).msg_group_addr);
                xWriter.WriteAttributeString("mAddr", string3);
                }
            // devState comes from the device or from its owner. A CSiennaSerial uses its own state
            // unless it is the master. CSiennaSM1 and CSiennaSM3 use their own state only when
            // their owner is a CSiennaSMN. Every other type writes its owner's state, and
            // addNodeAttributes restores the chosen value into m_device_state.
            if (string0.Equals("CSiennaSerial")) {
                if (!((CSiennaSerial)cSiennaDevice).masterDev) {
                    string3 = Convert.ToString(cSiennaDevice.device_state);
                    }
                else {
                    string3 = Convert.ToString(cSiennaDevice.GetOwner().device_state);
                    }
                }
            else if (string0.Equals("CSiennaSM1") || string0.Equals("CSiennaSM3")) {
                if (cSiennaDevice.GetOwner().GetType().Name.Equals("CSiennaSMN")) {
                    string3 = Convert.ToString(cSiennaDevice.device_state);
                    }
                else {
                    string3 = Convert.ToString(cSiennaDevice.GetOwner().device_state);
                    }
                }
            else {
                string3 = Convert.ToString(cSiennaDevice.GetOwner().device_state);
                }
            xWriter.WriteAttributeString("devState", string3);
            // devType is the text returned by SiennaDeviceUtils.GetInstanceType. addNodeAttributes
            // parses it with Convert.ToInt32, so it has to be numeric.
            string3 = SiennaDeviceUtils.GetInstanceType(cSiennaDevice);
            xWriter.WriteAttributeString("devType", string3);
            // For four combinations of type, base_type and sw_type, fixed replacement values go to
            // baseType and swType, and the device's own values go to primaryBaseType and
            // primarySwType. addNodeAttributes prefers the primary attributes, so the own values
            // survive a round trip. Example: a CSiennaAM1 with base_type 99 and sw_type 3 is
            // written as baseType 67, swType 2, primaryBaseType 99, primarySwType 3, and is read
            // back as 99 and 3.
            if (string0.Equals("CSiennaAM1") && (((int)cSiennaDevice.base_type == 99) && ((int)cSiennaDevice.sw_type == 3))) {
                string3 = Convert.ToString(67);
                xWriter.WriteAttributeString("baseType", string3);
                string3 = Convert.ToString(2);
                xWriter.WriteAttributeString("swType", string3);
                string3 = Convert.ToString(cSiennaDevice.base_type);
                xWriter.WriteAttributeString("primaryBaseType", string3);
                string3 = Convert.ToString(cSiennaDevice.sw_type);
                xWriter.WriteAttributeString("primarySwType", string3);
                }
            else if (string0.Equals("CSiennaSM1") && (((int)cSiennaDevice.base_type == 99) && ((int)cSiennaDevice.sw_type == 3))) {
                string3 = Convert.ToString(3);
                xWriter.WriteAttributeString("baseType", string3);
                string3 = Convert.ToString(5);
                xWriter.WriteAttributeString("swType", string3);
                string3 = Convert.ToString(cSiennaDevice.base_type);
                xWriter.WriteAttributeString("primaryBaseType", string3);
                string3 = Convert.ToString(cSiennaDevice.sw_type);
                xWriter.WriteAttributeString("primarySwType", string3);
                }
            else if (string0.Equals("CSiennaAMD10V") && (((int)cSiennaDevice.base_type == 70) && ((int)cSiennaDevice.sw_type == 3))) {
                string3 = Convert.ToString(68);
                xWriter.WriteAttributeString("baseType", string3);
                string3 = Convert.ToString(2);
                xWriter.WriteAttributeString("swType", string3);
                string3 = Convert.ToString(cSiennaDevice.base_type);
                xWriter.WriteAttributeString("primaryBaseType", string3);
                string3 = Convert.ToString(cSiennaDevice.sw_type);
                xWriter.WriteAttributeString("primarySwType", string3);
                }
            else if (string0.Equals("CSiennaAM2LC") && (((int)cSiennaDevice.base_type == 67) && ((int)cSiennaDevice.sw_type == 3))) {
                string3 = Convert.ToString(65);
                xWriter.WriteAttributeString("baseType", string3);
                string3 = Convert.ToString(1);
                xWriter.WriteAttributeString("swType", string3);
                string3 = Convert.ToString(cSiennaDevice.base_type);
                xWriter.WriteAttributeString("primaryBaseType", string3);
                string3 = Convert.ToString(cSiennaDevice.sw_type);
                xWriter.WriteAttributeString("primarySwType", string3);
                }
            else {
                string3 = Convert.ToString(cSiennaDevice.base_type);
                xWriter.WriteAttributeString("baseType", string3);
                string3 = Convert.ToString(cSiennaDevice.sw_type);
                xWriter.WriteAttributeString("swType", string3);
                }
            // These fields are written for every CSiennaDevice. On import, posX, posY and
            // configured are optional and the others are required.
            string3 = Convert.ToString(cSiennaDevice.hw_ver);
            xWriter.WriteAttributeString("hwVer", string3);
            string3 = Convert.ToString(cSiennaDevice.sw_ver);
            xWriter.WriteAttributeString("swVer", string3);
            string3 = Convert.ToString(cSiennaDevice.sw_switch);
            xWriter.WriteAttributeString("swSwitch", string3);
            string3 = Convert.ToString(cSiennaDevice.instance_id);
            xWriter.WriteAttributeString("instanceId", string3);
            string3 = GetNeuronId(cSiennaDevice);
            xWriter.WriteAttributeString("neuronId", string3);
            string3 = Convert.ToString(cSiennaDevice.posX);
            xWriter.WriteAttributeString("posX", string3);
            string3 = Convert.ToString(cSiennaDevice.posY);
            xWriter.WriteAttributeString("posY", string3);
            string3 = Convert.ToString(cSiennaDevice.configured);
            xWriter.WriteAttributeString("configured", string3);
            string3 = Convert.ToString(cSiennaDevice.online);
            xWriter.WriteAttributeString("online", string3);
            // The last attributes depend on the concrete type, and only one branch of this chain
            // applies. The temperature-style types write device_state2 as tempSetPoint and
            // device_state1 as tempValue. tempOffset comes from offset for CSiennaSMTMP but from
            // device_state for CSiennaSMTMPN, and on import it always goes to m_temp_offset.
            // overloadProtection is written for CSiennaAM1C and CSiennaAM1CN, and dimLimits
            // carries device_state3 for CSiennaAMDRU and CSiennaSAMDRU.
            if (string0.Equals("CSiennaSMTMP")) {
                string3 = Convert.ToString(((CSiennaSMTMP)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaSMTMP)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                string3 = Convert.ToString(((CSiennaSMTMP)cSiennaDevice).offset);
                xWriter.WriteAttributeString("tempOffset", string3);
                }
            else if (string0.Equals("CSiennaSMTMPN")) {
                string3 = Convert.ToString(((CSiennaSMTMPN)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaSMTMPN)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                string3 = Convert.ToString(((CSiennaSMTMPN)cSiennaDevice).device_state);
                xWriter.WriteAttributeString("tempOffset", string3);
                }
            else if (string0.Equals("CSiennaAM1C")) {
                string3 = Convert.ToString(((CSiennaAM1C)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaAM1C)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                string3 = Convert.ToString(((CSiennaAM1C)cSiennaDevice).overloadProtection);
                xWriter.WriteAttributeString("overloadProtection", string3);
                }
            else if (string0.Equals("CSiennaAM1CN")) {
                string3 = Convert.ToString(((CSiennaAM1CN)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaAM1CN)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                string3 = Convert.ToString(((CSiennaAM1CN)cSiennaDevice).overloadProtection);
                xWriter.WriteAttributeString("overloadProtection", string3);
                }
            else if (string0.Equals("CSiennaAMDN")) {
                string3 = Convert.ToString(((CSiennaAMDN)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaAMDN)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                }
            else if (string0.Equals("CSiennaAMDRU")) {
                string3 = Convert.ToString(((CSiennaAMDRU)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaAMDRU)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                string3 = Convert.ToString(((CSiennaAMDRU)cSiennaDevice).device_state3);
                xWriter.WriteAttributeString("dimLimits", string3);
                }
            else if (string0.Equals("CSiennaAM2POS")) {
                string3 = Convert.ToString(((CSiennaAM2POS)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaAM2POS)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                }
            else if (string0.Equals("CSiennaAM2POSN")) {
                string3 = Convert.ToString(((CSiennaAM2POSN)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaAM2POSN)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                }
            else if (string0.Equals("CSiennaSAM2POS")) {
                string3 = Convert.ToString(((CSiennaSAM2POS)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaSAM2POS)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                }
            else if (string0.Equals("CSiennaSAM2POSN")) {
                string3 = Convert.ToString(((CSiennaSAM2POSN)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaSAM2POSN)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                }
            else if (string0.Equals("CSiennaSAMDN")) {
                string3 = Convert.ToString(((CSiennaSAMDN)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaSAMDN)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                }
            else if (string0.Equals("CSiennaSAMDRU")) {
                string3 = Convert.ToString(((CSiennaSAMDRU)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaSAMDRU)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                string3 = Convert.ToString(((CSiennaSAMDRU)cSiennaDevice).device_state3);
                xWriter.WriteAttributeString("dimLimits", string3);
                }
            else if (string0.Equals("CSiennaPT1000")) {
                string3 = Convert.ToString(((CSiennaPT1000)cSiennaDevice).device_state2);
                xWriter.WriteAttributeString("tempSetPoint", string3);
                string3 = Convert.ToString(((CSiennaPT1000)cSiennaDevice).device_state1);
                xWriter.WriteAttributeString("tempValue", string3);
                }
            else if (string0.Equals("CSiennaRFE")) {
                CSiennaRFE rfeObject = (CSiennaRFE)cSiennaDevice;
                ArrayList cList1 = rfeObject.GetRFChannelData();
                ArrayList cList2 = rfeObject.GetChannelData();
                // Each rfchannel element carries the owning device's neuronId and eight bytes, and
                // addNodeAttributes turns it into a CSiennaChannelObject whose m_nid links it back
                // to that device. The foreach casts each ArrayList item to rfe_channel_data and
                // throws if an item has another type.
                foreach (rfe_channel_data rf_element in cList1) {
                    xWriter.WriteStartElement("rfchannel");
                    string3 = CXmlUtil.GetNeuronId(cSiennaDevice);
                    xWriter.WriteAttributeString("neuronId", string3);
                    string3 = Convert.ToString(rf_element.byte0);
                    xWriter.WriteAttributeString("byte0", string3);
                    string3 = Convert.ToString(rf_element.byte1);
                    xWriter.WriteAttributeString("byte1", string3);
                    string3 = Convert.ToString(rf_element.byte2);
                    xWriter.WriteAttributeString("byte2", string3);
                    string3 = Convert.ToString(rf_element.byte3);
                    xWriter.WriteAttributeString("byte3", string3);
                    string3 = Convert.ToString(rf_element.byte4);
                    xWriter.WriteAttributeString("byte4", string3);
                    string3 = Convert.ToString(rf_element.byte5);
                    xWriter.WriteAttributeString("byte5", string3);
                    string3 = Convert.ToString(rf_element.byte6);
                    xWriter.WriteAttributeString("byte6", string3);
                    string3 = Convert.ToString(rf_element.byte7);
                    xWriter.WriteAttributeString("byte7", string3);
                    // WriteEndElement closes this attribute-only element in its short self-closing
                    // form. The device element itself is closed later by saveNode.
                    xWriter.WriteEndElement();
                    }
                // plchannel elements carry the device's neuronId and four bytes for each entry
                // returned by GetChannelData.
                foreach (pl_channel_data plElement in cList2) {
                    xWriter.WriteStartElement("plchannel");
                    string3 = CXmlUtil.GetNeuronId(cSiennaDevice);
                    xWriter.WriteAttributeString("neuronId", string3);
                    string3 = Convert.ToString(plElement.byte0);
                    xWriter.WriteAttributeString("byte0", string3);
                    string3 = Convert.ToString(plElement.byte1);
                    xWriter.WriteAttributeString("byte1", string3);
                    string3 = Convert.ToString(plElement.byte2);
                    xWriter.WriteAttributeString("byte2", string3);
                    string3 = Convert.ToString(plElement.byte3);
                    xWriter.WriteAttributeString("byte3", string3);
                    xWriter.WriteEndElement();
                    }
                }
            }
        }

    /// <summary>
    /// Builds one model object from a single XML element, chosen by the element name, and appends
    /// it to deviceArray; other names add nothing. Attributes read without a null check are
    /// required. A missing one raises NullReferenceException, and a non-numeric or out-of-range
    /// value raises FormatException or OverflowException, each of which makes ImportFromFile return
    /// an empty list. Numeric values are parsed with Convert.ToInt32 and then cast to the field's
    /// type.
    /// </summary>
    private static void addNodeAttributes(XmlNode xn, ArrayList deviceArray) {
        CSiennaNode treeNode;
        XmlAttribute attribute;
        XmlAttribute neuronId;
        CSiennaChannelObject channelObject;
        String caption = xn.Name;
        // Domain, Group and DevGroup become CSiennaNode objects typed by the element name. Each
        // reads the addressing fields of the previous kind plus its own, matching what
        // saveNodeAttributes writes for it.
        if (caption.Equals("Domain")) {
            treeNode = new CSiennaNode(caption);
            attribute = xn.Attributes["name"];
            treeNode.nodeLabel = attribute.Value;
            XmlAttribute domain = xn.Attributes["dAddr"];
            treeNode.domain_id_low = (byte)Convert.ToInt32(domain.Value);
            XmlAttribute nvSelHi = xn.Attributes["nvSelHi"];
            treeNode.nv_selector_hi = (byte)Convert.ToInt32(nvSelHi.Value);
            XmlAttribute nvSelectLo = xn.Attributes["nvSelLo"];
            treeNode.nv_selector_lo = (byte)Convert.ToInt32(nvSelectLo.Value);
            deviceArray.Add(treeNode);
            }
        else if (caption.Equals("Group")) {
            XmlAttribute group;
            treeNode = new CSiennaNode(caption);
            attribute = xn.Attributes["name"];
            treeNode.nodeLabel = attribute.Value;
            XmlAttribute domain = xn.Attributes["dAddr"];
            treeNode.domain_id_low = (byte)Convert.ToInt32(domain.Value);
            XmlAttribute nvSelHi = xn.Attributes["nvSelHi"];
            treeNode.nv_selector_hi = (byte)Convert.ToInt32(nvSelHi.Value);
            XmlAttribute nvSelectLo = xn.Attributes["nvSelLo"];
            treeNode.nv_selector_lo = (byte)Convert.ToInt32(nvSelectLo.Value);
            group = xn.Attributes["gAddr"];
            treeNode.group_addr = (byte)Convert.ToInt32(group.Value);
            deviceArray.Add(treeNode);
            }
        else if (caption.Equals("DevGroup")) {
            XmlAttribute groupAddr;
            XmlAttribute elementAddr;
            treeNode = new CSiennaNode(caption);
            attribute = xn.Attributes["name"];
            treeNode.nodeLabel = attribute.Value;
            XmlAttribute domain = xn.Attributes["dAddr"];
            treeNode.domain_id_low = (byte)Convert.ToInt32(domain.Value);
            XmlAttribute nvselHi = xn.Attributes["nvSelHi"];
            treeNode.nv_selector_hi = (byte)Convert.ToInt32(nvselHi.Value);
            XmlAttribute nvSelLo = xn.Attributes["nvSelLo"];
            treeNode.nv_selector_lo = (byte)Convert.ToInt32(nvSelLo.Value);
            groupAddr = xn.Attributes["gAddr"];
            treeNode.group_addr = (byte)Convert.ToInt32(groupAddr.Value);
            elementAddr = xn.Attributes["eAddr"];
            treeNode.element_addr = (byte)Convert.ToInt32(elementAddr.Value);
            deviceArray.Add(treeNode);
            }
        else if (caption.Equals("Device")) {
            // gAddr is parsed before the object type is chosen, so every Device element needs it.
            // A value of 257 or more builds a plain CLonDevice with only a name, group id and
            // neuron id; a lower value builds a CSiennaFileObject with the full attribute set.
            // Example: gAddr "300" gives a CLonDevice with group_id 300, while "12" gives a file
            // object with m_group_addr 12.
            int gAddr = Convert.ToInt32(xn.Attributes["gAddr"].Value);
            XmlAttribute grpId;
            XmlAttribute typeAttr;
            if (gAddr >= 257) {                                        // Addressed Domain/Subnet Node
                CLonDevice nodeDevice = new CLonDevice();
                attribute = xn.Attributes["name"];
                nodeDevice.device_label = attribute.Value;
                nodeDevice.group_id = gAddr;
                neuronId = xn.Attributes["neuronId"];
                CXmlUtil.SetNeuronId(nodeDevice, neuronId.Value);
                deviceArray.Add(nodeDevice);
                }
            else {
                CSiennaFileObject fileObject = new CSiennaFileObject();
                XmlAttribute label = xn.Attributes["name"];
                fileObject.m_label = label.Value;
                XmlAttribute domain = xn.Attributes["dAddr"];
                fileObject.m_domain_id_low = (byte)Convert.ToInt32(domain.Value);
                XmlAttribute nvSelHi = xn.Attributes["nvSelHi"];
                fileObject.m_nv_selector_hi = (byte)Convert.ToInt32(nvSelHi.Value);
                XmlAttribute nvSelectLo = xn.Attributes["nvSelLo"];
                fileObject.m_nv_selector_lo = (byte)Convert.ToInt32(nvSelectLo.Value);
                XmlAttribute group = xn.Attributes["gAddr"];
                fileObject.m_group_addr = (byte)Convert.ToInt32(group.Value);
                XmlAttribute element = xn.Attributes["eAddr"];
                fileObject.m_element_addr = (byte)Convert.ToInt32(element.Value);
                // mAddr and master are written only for some device types, so they are optional
                // here, and when absent the file object's fields are left untouched.
                grpId = xn.Attributes["mAddr"];
                if (grpId != null) {
                    fileObject.m_msg_group_addr = (byte)Convert.ToInt32(grpId.Value);
                    }
                XmlAttribute master = xn.Attributes["master"];
                if (master != null) {
                    fileObject.m_masterDev = Convert.ToBoolean(master.Value);
                    }
                typeAttr = xn.Attributes["devType"];
                fileObject.m_deviceType = Convert.ToInt32(typeAttr.Value);
                // primaryBaseType and primarySwType are present only when saveNodeAttributes
                // replaced baseType and swType, and they are preferred so that the device's own
                // types are restored. Without them, the plain attributes are used.
                XmlAttribute baseTypePrimary = xn.Attributes["primaryBaseType"];
                if (baseTypePrimary != null) {
                    fileObject.m_base_type = (byte)Convert.ToInt32(baseTypePrimary.Value);
                    }
                else {
                    XmlAttribute baseType = xn.Attributes["baseType"];
                    fileObject.m_base_type = (byte)Convert.ToInt32(baseType.Value);
                    }
                XmlAttribute swTypePrimary = xn.Attributes["primarySwType"];
                if (swTypePrimary != null) {
                    fileObject.m_sw_type = (byte)Convert.ToInt32(swTypePrimary.Value);
                    }
                else {
                    XmlAttribute swType = xn.Attributes["swType"];
                    fileObject.m_sw_type = (byte)Convert.ToInt32(swType.Value);
                    }
                attribute = xn.Attributes["hwVer"];
                fileObject.m_hw_ver = (byte)Convert.ToInt32(attribute.Value);
                attribute = xn.Attributes["swVer"];
                fileObject.m_sw_ver = (byte)Convert.ToInt32(attribute.Value);
                attribute = xn.Attributes["swSwitch"];
                fileObject.m_sw_switch = (byte)Convert.ToInt32(attribute.Value);
                attribute = xn.Attributes["instanceId"];
                fileObject.m_instance_id = Convert.ToInt32(attribute.Value);
                attribute = xn.Attributes["devState"];
                fileObject.m_device_state = (byte)Convert.ToInt32(attribute.Value);
                attribute = xn.Attributes["neuronId"];
                CXmlUtil.SetNeuronId(fileObject, attribute.Value);
                attribute = xn.Attributes["posX"];
                if (attribute != null) {
                    fileObject.m_posX = Convert.ToInt32(attribute.Value);
                    }
                XmlAttribute positionY = xn.Attributes["posY"];
                if (positionY != null) {
                    fileObject.m_posY = Convert.ToInt32(positionY.Value);
                    }
                typeAttr = xn.Attributes["online"];
                fileObject.m_online = Convert.ToBoolean(typeAttr.Value);
                grpId = xn.Attributes["configured"];

                // A file without a configured attribute derives the flag from the domain address:
                // dAddr "5" gives true and dAddr "0" gives false.
                if (grpId != null) {
                    fileObject.m_configured = Convert.ToBoolean(grpId.Value);
                    }
                else {
                    if (fileObject.m_domain_id_low > 0) {
                        fileObject.m_configured = true;
                        }
                    else {
                        fileObject.m_configured = false;
                        }
                    }
                // The type-specific attributes are optional, and each one that is absent
                // explicitly resets its field to 0 or false rather than leaving it unset.
                XmlAttribute temperatureSetPoint = xn.Attributes["tempSetPoint"];
                if (temperatureSetPoint != null) {
                    fileObject.m_device_state2 = (byte)Convert.ToInt32(temperatureSetPoint.Value);
                    }
                else {
                    fileObject.m_device_state2 = 0;
                    }
                XmlAttribute temperatureValue = xn.Attributes["tempValue"];
                if (temperatureValue != null) {
                    fileObject.m_device_state1 = (byte)Convert.ToInt32(temperatureValue.Value);
                    }
                else {
                    fileObject.m_device_state1 = 0;
                    }
                // tempOffset is parsed as an int without a byte cast, and it is stored in
                // m_temp_offset whichever device type wrote it.
                XmlAttribute temperatureOffset = xn.Attributes["tempOffset"];
                if (temperatureOffset != null) {
                    fileObject.m_temp_offset = Convert.ToInt32(temperatureOffset.Value);
                    }
                else {
                    fileObject.m_temp_offset = 0;
                    }
                XmlAttribute overloadProtection = xn.Attributes["overloadProtection"];
                if (overloadProtection != null) {
                    fileObject.m_overloadProtection = Convert.ToBoolean(overloadProtection.Value);
                    }
                else {
                    fileObject.m_overloadProtection = false;
                    }
                XmlAttribute dimLimits = xn.Attributes["dimLimits"];
                if (dimLimits != null) {
                    fileObject.m_device_state3 = (byte)Convert.ToInt32(dimLimits.Value);
                    }
                else {
                    fileObject.m_device_state3 = 0;
                    }
                deviceArray.Add(fileObject);
                }
            }
        else if (caption.Equals("plchannel")) {
            channelObject = new CSiennaChannelObject();
            channelObject.m_channel_type = "plchannel";
            neuronId = xn.Attributes["neuronId"];
            CXmlUtil.SetNeuronId(channelObject, neuronId.Value);
            attribute = xn.Attributes["byte0"];
            channelObject.m_byte0 = (byte)Convert.ToInt32(attribute.Value);
            attribute = xn.Attributes["byte1"];
            channelObject.m_byte1 = (byte)Convert.ToInt32(attribute.Value);
            attribute = xn.Attributes["byte2"];
            channelObject.m_byte2 = (byte)Convert.ToInt32(attribute.Value);
            attribute = xn.Attributes["byte3"];
            channelObject.m_byte3 = (byte)Convert.ToInt32(attribute.Value);
            deviceArray.Add(channelObject);
            }
        else if (caption.Equals("rfchannel")) {
            // This builds the same kind of object as plchannel, but with eight bytes instead of
            // four.
            channelObject = new CSiennaChannelObject();
            channelObject.m_channel_type = "rfchannel";
            neuronId = xn.Attributes["neuronId"];
            CXmlUtil.SetNeuronId(channelObject, neuronId.Value);
            neuronId = xn.Attributes["byte0"];
            channelObject.m_byte0 = (byte)Convert.ToInt32(neuronId.Value);
            XmlAttribute byte1 = xn.Attributes["byte1"];
            channelObject.m_byte1 = (byte)Convert.ToInt32(byte1.Value);
            XmlAttribute byte2 = xn.Attributes["byte2"];
            channelObject.m_byte2 = (byte)Convert.ToInt32(byte2.Value);
            XmlAttribute byte3 = xn.Attributes["byte3"];
            channelObject.m_byte3 = (byte)Convert.ToInt32(byte3.Value);
            attribute = xn.Attributes["byte4"];
            channelObject.m_byte4 = (byte)Convert.ToInt32(attribute.Value);
            attribute = xn.Attributes["byte5"];
            channelObject.m_byte5 = (byte)Convert.ToInt32(attribute.Value);
            attribute = xn.Attributes["byte6"];
            channelObject.m_byte6 = (byte)Convert.ToInt32(attribute.Value);
            attribute = xn.Attributes["byte7"];
            channelObject.m_byte7 = (byte)Convert.ToInt32(attribute.Value);
            deviceArray.Add(channelObject);
            }
        }


    /// <summary>
    /// Formats the six nid bytes as dot-separated decimals, for example bytes 1, 2, 3, 4, 5 and 255
    /// give "1.2.3.4.5.255". The SetNeuronId overloads parse this form back.
    /// </summary>
    private static String GetNeuronId(CLonDevice nodeDevice) {
        String nodeNid = "";
        nid_structs nid;
        nid = nodeDevice.nid;
        nodeNid = String.Concat(Convert.ToString(nid.nid_bit0),".");
        nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit1), ".");
        nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit2), ".");
        nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit3), ".");
        nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit4), ".");
        nodeNid = String.Concat(nodeNid, Convert.ToString(nid.nid_bit5));
        return(nodeNid);
		}

    /// <summary>
    /// Parses a dotted neuron id into a new nid_structs and stores it on the channel object. The
    /// string needs at least six parts: fewer makes GetValue throw IndexOutOfRangeException, and
    /// parts after the sixth are ignored. An empty or non-numeric part throws FormatException.
    /// </summary>
    private static void SetNeuronId(CSiennaChannelObject channelObject, String idStr) {
        String[] nidArray;
        char[] array2;
        nid_structs nid;
        nid = new nid_structs();
        array2 = ".".ToCharArray();
        nidArray = idStr.Split(array2);
        nid.nid_bit0 = (byte)(Convert.ToInt32(nidArray.GetValue(0)));
        nid.nid_bit1 = (byte)(Convert.ToInt32(nidArray.GetValue(1)));
        nid.nid_bit2 = (byte)(Convert.ToInt32(nidArray.GetValue(2)));
        nid.nid_bit3 = (byte)(Convert.ToInt32(nidArray.GetValue(3)));
        nid.nid_bit4 = (byte)(Convert.ToInt32(nidArray.GetValue(4)));
        nid.nid_bit5 = (byte)(Convert.ToInt32(nidArray.GetValue(5)));
        channelObject.m_nid = nid;
        }

    /// <summary>
    /// Uses the same parsing and the same input rules as the CSiennaChannelObject overload, but
    /// stores the result in m_nid of a file object.
    /// </summary>
    private static void SetNeuronId(CSiennaFileObject fileObject, String idStr) {
        String[] nidArray;
        char[] array2;
        nid_structs nid;
        nid = new nid_structs();
        array2 = ".".ToCharArray();
        nidArray = idStr.Split(array2);
        nid.nid_bit0 = (byte)(Convert.ToInt32(nidArray.GetValue(0)));
        nid.nid_bit1 = (byte)(Convert.ToInt32(nidArray.GetValue(1)));
        nid.nid_bit2 = (byte)(Convert.ToInt32(nidArray.GetValue(2)));
        nid.nid_bit3 = (byte)(Convert.ToInt32(nidArray.GetValue(3)));
        nid.nid_bit4 = (byte)(Convert.ToInt32(nidArray.GetValue(4)));
        nid.nid_bit5 = (byte)(Convert.ToInt32(nidArray.GetValue(5)));
        fileObject.m_nid = nid;
        }

    /// <summary>
    /// Uses the same parsing again and stores the result in the nid of a CLonDevice built for a
    /// Device element whose gAddr is 257 or more.
    /// </summary>
    private static void SetNeuronId(CLonDevice nodeDevice, String idStr) {
        String[] nidArray;
        char[] array2;
        nid_structs nid;
        nid = new nid_structs();
        array2 = ".".ToCharArray();
        nidArray = idStr.Split(array2);
        nid.nid_bit0 = (byte)(Convert.ToInt32(nidArray.GetValue(0)));
        nid.nid_bit1 = (byte)(Convert.ToInt32(nidArray.GetValue(1)));
        nid.nid_bit2 = (byte)(Convert.ToInt32(nidArray.GetValue(2)));
        nid.nid_bit3 = (byte)(Convert.ToInt32(nidArray.GetValue(3)));
        nid.nid_bit4 = (byte)(Convert.ToInt32(nidArray.GetValue(4)));
        nid.nid_bit5 = (byte)(Convert.ToInt32(nidArray.GetValue(5)));
        nodeDevice.nid = nid;
        }

    /// <summary>
    /// Writes the text listing depth first, like saveNode, so each node's text comes before its
    /// children's. Only leaf nodes are followed by the " " line, which also ends the unterminated
    /// line that saveDeviceAttributes writes for a listed device.
    /// </summary>
    private static void saveDevice(TreeNodeCollection tnc, StreamWriter sWriter) {
        TreeNode tn;
        int i = 0;
        if (i < tnc.Count) {
            do {
                tn = tnc[i];
                if (tn.Nodes.Count > 0) {
                    CXmlUtil.saveDeviceAttributes(tn, sWriter);
                    CXmlUtil.saveDevice(tn.Nodes, sWriter);
                    }
                else {
                    CXmlUtil.saveDeviceAttributes(tn, sWriter);
                    sWriter.WriteLine(" ");
                    }
                ++i;
            } while (i < tnc.Count);
        }
    }

    /// <summary>
    /// Writes the text for one node, chosen by the exact runtime type name of its Tag. A Domain
    /// prints its label, and groups and device groups print an indented line after a blank one. A
    /// CLonDevice prints its label and its neuron id on two lines.
    /// </summary>
    private static void saveDeviceAttributes(TreeNode tn, StreamWriter sWriter) {
        String hardwareType;
        CSiennaNode siennaNode;
        String neuronId;
        String[] textArray;
        object nodeObject = tn.Tag;
        String typeName = nodeObject.GetType().Name;
        if (typeName.Equals("CSiennaNode")) {
            siennaNode = (nodeObject as CSiennaNode);
            String nodeType = siennaNode.m_nodeType;
            if (nodeType.Equals("Domain")) {
                sWriter.WriteLine(siennaNode.nodeLabel);
                }
            else if (nodeType.Equals("Group")) {
                sWriter.WriteLine(" ");
                // The group name is looked up in AppUtils.GrpNameArray by group_addr, so an
                // address outside that array throws and ends the listing in exportDeviceList's
                // catch.
                textArray = new String[] { "  ", ResourceHelper.GetString("txt_grp"), siennaNode.nodeLabel, " (G_Adresse = ", AppUtils.GrpNameArray[(int)siennaNode.group_addr], ")" };
                String groupString = String.Concat(textArray);
                sWriter.WriteLine(groupString);
                }
            else if (nodeType.Equals("DevGroup")) {
                sWriter.WriteLine(" ");
                textArray = new String[] { "    ", ResourceHelper.GetString("txt_element"), siennaNode.nodeLabel, " (G_Adresse = ", AppUtils.GrpNameArray[(int)siennaNode.group_addr] };
                String devGroupString = String.Concat(textArray);
                // Device groups also append the element address as a plain number after the group
                // name.
                devGroupString = String.Concat(devGroupString, ", E_Adresse = ", Convert.ToString(siennaNode.element_addr), ")");
                sWriter.WriteLine(devGroupString);
                }
            }
        else if (typeName.Equals("CLonDevice")) {
            CLonDevice nodeDevice = (nodeObject as CLonDevice);
            sWriter.WriteLine(nodeDevice.device_label);
            neuronId = GetNeuronId(nodeDevice);
            sWriter.Write("NeuronId::");
            sWriter.WriteLine(neuronId);
            }
        else {
            // Any other Tag is converted to CSiennaDevice with as; a tag of another type becomes
            // null and throws on the next line, which exportDeviceList reports. Only devices that
            // are online and have instance_id 1 are listed. Any other device writes nothing here,
            // although saveDevice may still add a blank line for it.
            CSiennaDevice cSiennaDevice = (nodeObject as CSiennaDevice);
            if (cSiennaDevice.online && (cSiennaDevice.instance_id == 1)) {
                // Device entries use Write, not WriteLine, so the type, name and neuron id stay on
                // one line that saveDevice finishes.
                sWriter.Write("      Gerätetyp:: ");
                hardwareType = cSiennaDevice.GetHwType();
                sWriter.Write(hardwareType);
                sWriter.Write("; ");
                // strip any CR/LF from the device name
                sWriter.Write(" Name:: ");
                String fixedName = ((CLonDevice)cSiennaDevice).device_label;
                // Example: a label "Pump\r\n2" is written as "Pump2", which keeps the entry on a
                // single line.
                if (fixedName.Contains("\n")) {
                    fixedName = fixedName.Replace("\n", "");
                    }
                if (fixedName.Contains("\r")) {
                    fixedName = fixedName.Replace("\r", "");
                    }
                sWriter.Write(fixedName);
                sWriter.Write("; ");
                neuronId = GetNeuronId(cSiennaDevice);
                sWriter.Write(" NeuronId:: ");
                sWriter.Write(neuronId);
                sWriter.Write("; ");
                }
            }
        }
    }
}
