using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using SIClassLibrary;
using WelsaTro;
using Sienna;

public partial class CDeviceView {
	public CSiennaDeviceMgr m_devMgr;
	public System.Drawing.Image m_blueprintImage;
	public string m_imageFile;
	private TreeView m_displayTree;
	private ListView m_displayList;
	private TreeNode m_monitorNode; // used to save a node that is to be monitored
	private TreeNode m_senderNode;  // used to save a node that is to be sent a Service Command
	private StreamWriter m_logFile;

    /// <summary>
    /// constructor creates an instance of the CDeviceView object.
    /// It prepares the device display and provides the logic
    /// that controls the visible device tree, and displays
    /// the device information within the display window of
    /// the application.
    /// </summary>
    /// <param name="logStream">
    /// The StreamWriter that references the file where logging
    /// data is written and stored.
    /// </param>
    /// <param name="displayTree">
    /// The TreeView control that displays the system information
    /// for the device configuration.
    /// </param>
    /// <param name="displayList">
    /// The ListView control that displays the device data for
    /// the device configuration.
    /// </param>
    /// 
    public CDeviceView(StreamWriter logStream, TreeView displayTree, ListView displayList)
        : base()
    {
        // The device manager writes to the same log stream this view keeps.
        m_devMgr = new CSiennaDeviceMgr(logStream);
        m_displayTree = displayTree;
        m_displayList = displayList;
        m_logFile = logStream;

        // An empty node rather than null at start. OnReportValue resets the field to null before
        // each search.
        m_monitorNode = new TreeNode();
        m_senderNode = null;
        m_imageFile = "";
        // These are static events, so this instance stays reachable through them for as long as it
        // is subscribed.
        CSiennaEventHandler.NvUpdateSentEvent += OnNvUpdateSent;
        CSiennaEventHandler.CommandSentEvent += OnCommandSent;
        m_devMgr.m_lonInterface.m_ldvInterface.LDVEvent += HandleLDVEvent;
    }

    /// <summary>
    /// This function initializes the device display.
    /// It fills the TreeView control with the domain
    /// data as organized in the file system, and it
    /// controls which device data is displayed
    /// in the ListView control when a user selects
    /// a domain node in the TreeView control.
    /// </summary>
    /// <returns>
    /// A TreeNode instance that references the root node
    /// in the tree-like display.
    /// </returns>
    /// 
    public TreeNode FillTreeView()
    {
        if (m_displayTree.GetNodeCount(true) > 0)
        {
            m_displayTree.Nodes.Clear();
        }
        CSiennaNode nodeTag = new CSiennaNode("System");
        nodeTag.nodeLabel = m_devMgr.rootNodeLabel;
        var rootNode = new TreeNode(m_devMgr.rootNodeLabel);
        m_displayTree.Nodes.Add(rootNode);
        rootNode.Tag = nodeTag;
        rootNode.ImageIndex = AppUtils.GetRootImageIndex();
        rootNode.SelectedImageIndex = AppUtils.GetRootImageIndex();
        rootNode.ToolTipText = ResourceHelper.GetRootNodeTxt();
        CSiennaNode childTag = new CSiennaNode("Domain");
        // The placeholder gives the root an expand glyph. AddChildNodes removes it because of its
        // "<dummy>" label.
        childTag.nodeLabel = "<dummy>";
        var dummyNode = new TreeNode(childTag.nodeLabel);
        dummyNode.Tag = childTag;
        rootNode.Nodes.Add(dummyNode);
        try
        {
            this.AddChildNodes(rootNode);
        }
        catch (Exception exception)
        {
            // Errors are shown rather than thrown, and the root is returned even if loading its
            // children failed.
            MessageBox.Show(exception.TargetSite.Name + "::" + ResourceHelper.GetString("error_treeviewfill"),
                            ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        return rootNode;
    }

    /// <summary>
    /// This function updates the device display.
    /// It adjusts the TreeView control with the domain
    /// data for System View which shows the active domain
    /// only.
    /// </summary>
    /// <param name="adminMode">
    /// The state of the Start menu item: the application
    /// is being run in administration mode if true.
    /// </param>
    /// 
    public void RefreshTreeView(bool adminMode)
    {
        TreeNode domainNode;
        CSiennaNode domainTag;

        if (m_displayTree.GetNodeCount(true) > 0)
        {
            var rootNode = m_displayTree.Nodes[0];
            // The loop walks over an ArrayList copy, because removing from rootNode.Nodes while
            // enumerating the live collection would throw.
            var domainEnumerator = new ArrayList(rootNode.Nodes).GetEnumerator();
            while (domainEnumerator.MoveNext())
            {
                domainNode = (TreeNode) domainEnumerator.Current;
                domainTag = (CSiennaNode) domainNode.Tag;
                // Domain tags keep id_high in nv_selector_hi and id_random in nv_selector_lo.
                // Every domain comparison in this class pairs the fields this way.
                if (domainTag.domain_id_low == CSiennaDeviceMgr.m_activeDomain.id_low &&
                        domainTag.nv_selector_hi == CSiennaDeviceMgr.m_activeDomain.id_high &&
                        domainTag.nv_selector_lo == CSiennaDeviceMgr.m_activeDomain.id_random)
                {
                    domainNode.BackColor = System.Drawing.Color.LightGray;
                }
                else
                {
                    // Every domain other than the active one is removed from the tree; the active
                    // one stays and is shaded.
                    rootNode.Nodes.Remove(domainNode);
                }
            }
        }
    }

    /// <summary>
    /// This function updates the device display.
    /// It adjusts the TreeView control with the device
    /// data for the passed node.  The base of the structure
    /// is the root node.
    /// </summary>
    /// <param name="rootNode">
    /// The TreeNode that references the node for which the TreeView
    /// control is to be updated.
    /// </param>
    /// 
    public void RefreshTreeView(TreeNode rootNode)
    {
        try
        {
            if (rootNode.Nodes.Count > 0)
            {
                if (rootNode.IsExpanded)
                {
                    // The array is sized to the number of descendants of rootNode; the count from
                    // MyRefresh_GetExpanded trims it to the paths actually found.
                    string[] expandedPaths = new string[rootNode.GetNodeCount(true)];
                    int expandedCount = MyRefresh_GetExpanded(rootNode, expandedPaths, 0);
                    var expandedNodes = new string[expandedCount];
                    Array.Copy(expandedPaths, 0, expandedNodes, 0, expandedCount);
                    // The children are reloaded after the paths are saved and before they are
                    // applied. Reloading first would lose the expansion state of replaced nodes.
                    AddChildNodes(rootNode);
                    rootNode.Expand();
                    int childIndex = 0;
                    while (childIndex < rootNode.Nodes.Count)
                    {
                        // Only children that have children of their own are walked for
                        // re-expansion.
                        if (rootNode.Nodes[childIndex].Nodes.Count > 0)
                        {
                            MyRefresh_Expand(rootNode.Nodes[childIndex], expandedNodes);
                        }
                        childIndex = childIndex + 1;
                    }
                }
                else
                {
                    this.AddChildNodes(rootNode);
                }
            }
            else
            {
                this.AddChildNodes(rootNode);
            }
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.TargetSite.Name + "::" + ResourceHelper.GetString("error_refreshtreeview"),
                            ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// This function adds node information to the tree control
    /// on the basis of domain, group, and device set.
    /// </summary>
    /// <param name="currentNode">
    /// A TreeNode instance that defines the current root node
    /// used to add nodes to a root of the tree view.
    /// </param>
    /// 
    public void AddChildNodes(TreeNode currentNode)
    {
        // Loads one level of children under currentNode according to its tag type: System, Domain,
        // Group or DevGroup. When children already exist, each level runs three passes. The first
        // removes "<dummy>" placeholders and entries the device manager no longer reports. The
        // second records the keys of the survivors in groupCheck. The third adds what is still
        // missing. A node without children gets the full list. Each added node except device
        // leaves receives a "<dummy>" child, so it shows an expand glyph before its own children
        // are loaded. The tag must be non-null, and its type is matched by exact name, so
        // subclasses of CSiennaNode are ignored.
        CSiennaNode nodeTag;
        int j = 0, imageId, num2, groupImageId;
        CLonDevice logicalDev;
        string domainName;
        TreeNode childNode;
        int i;
        string groupName;
        TreeNode groupNode;
        sienna_domain groupDomain;
        int element;
        string devGroupName;
        string label;
        int groupIndex;
        TreeNode groupDummyNode, devGroupDummyNode;
        var groupCheck = new ArrayList();

        // is the currentNode a CSiennaNode
        if (currentNode != null && currentNode.Tag.GetType().Name.Equals("CSiennaNode")) {
            nodeTag = (CSiennaNode) currentNode.Tag;
            sienna_domain checkDomain;
            var nodeType = nodeTag.m_nodeType;
            if (nodeType.Equals("System")) {
				ArrayList domains = m_devMgr.GetDomains();
				if (currentNode.Nodes.Count != 0) {
					j = 0;
					if (0 < currentNode.Nodes.Count) {
						do {
							var domainLabel = currentNode.Nodes[j].Text;
							nodeTag = (CSiennaNode) currentNode.Nodes[j].Tag;
							// The struct is rebuilt from the tag so Contains can compare it by
							// value with the entries from GetDomains. Any field not set here stays
							// at its default.
							checkDomain = default;
							checkDomain.id_low = nodeTag.domain_id_low;
							checkDomain.id_high = nodeTag.nv_selector_hi;
							checkDomain.id_random = nodeTag.nv_selector_lo;
							// A real domain whose label is "<dummy>" would be removed as well,
							// since placeholders are recognised by text alone.
							if (domainLabel.Equals("<dummy>") || !domains.Contains(checkDomain)) {
								currentNode.Nodes.RemoveAt(j);
								// Stepping back after RemoveAt keeps the node that moved into slot
								// j from being skipped. With [<dummy>, A], removing index 0 sets j
								// to -1, then 0, and A is checked next.
								j = j - 1;
							}
							j = j + 1;
						} while (j < currentNode.Nodes.Count);
					}
					j = 0;
					if (0 < currentNode.Nodes.Count) {
						do {
							nodeTag = (CSiennaNode) currentNode.Nodes[j].Tag;
							checkDomain = default;
							checkDomain.id_low = nodeTag.domain_id_low;
							checkDomain.id_high = nodeTag.nv_selector_hi;
							checkDomain.id_random = nodeTag.nv_selector_lo;
							groupCheck.Add(checkDomain);
							j = j + 1;
						} while (j < currentNode.Nodes.Count);
					}

					// Look for new domains to add
					j = 0;
					if (0 < domains.Count) {
						do {
							sienna_domain tempDomain = (sienna_domain) domains[j];
							if (!groupCheck.Contains(tempDomain)) {
								domainName = this.GetDomainName(tempDomain);
								imageId = this.GetDomainImageIndex(tempDomain);
								nodeTag = new CSiennaNode("Domain");
								nodeTag.domain_id_low = tempDomain.id_low;
								nodeTag.nv_selector_hi = tempDomain.id_high;
								nodeTag.nv_selector_lo = tempDomain.id_random;
								nodeTag.nodeLabel = domainName;
								groupDummyNode = new TreeNode(domainName);
								currentNode.Nodes.Add(groupDummyNode);
								groupDummyNode.Tag = nodeTag;
								groupDummyNode.ImageIndex = imageId;
								groupDummyNode.SelectedImageIndex = imageId;
								groupDummyNode.ToolTipText = domainName;
								nodeTag = new CSiennaNode("Group");
								nodeTag.nodeLabel = "<dummy>";
								childNode = new TreeNode("<dummy>");
								childNode.Tag = nodeTag;
								groupDummyNode.Nodes.Add(childNode);
							}
							j = j + 1;
						} while (j < domains.Count);
					}
				} else {
					i = 0;
					if (0 < domains.Count) {
						do {
							sienna_domain newDomain = (sienna_domain) domains[i];
							domainName = this.GetDomainName(newDomain);
							j = this.GetDomainImageIndex(newDomain);
							nodeTag = new CSiennaNode("Domain");
							nodeTag.domain_id_low = newDomain.id_low;
							nodeTag.nv_selector_hi = newDomain.id_high;
							nodeTag.nv_selector_lo = newDomain.id_random;
							nodeTag.nodeLabel = domainName;
							childNode = new TreeNode(domainName);
							currentNode.Nodes.Add(childNode);
							childNode.Tag = nodeTag;
							childNode.ImageIndex = j;
							childNode.SelectedImageIndex = j;
							childNode.ToolTipText = domainName;
							nodeTag = new CSiennaNode("Group");
							nodeTag.nodeLabel = "<dummy>";
							groupDummyNode = new TreeNode("<dummy>");
							groupDummyNode.Tag = nodeTag;
							childNode.Nodes.Add(groupDummyNode);
							i = i + 1;
						} while (i < domains.Count);
					}
				}
			} else if (nodeType.Equals("Domain")) {
				checkDomain = default;
                checkDomain.id_low = nodeTag.domain_id_low;
                checkDomain.id_high = nodeTag.nv_selector_hi;
                checkDomain.id_random = nodeTag.nv_selector_lo;
                ArrayList groups = m_devMgr.GetGroups(checkDomain, false);
                if (currentNode.Nodes.Count != 0) {
	                i = 0;
                    if (0 < currentNode.Nodes.Count) {
                        do {
                            var grpLabel = currentNode.Nodes[i].Text;
                            var tempTag =  currentNode.Nodes[i].Tag;
                            // A group child is tagged either with a CSiennaNode or, in a foreign
                            // domain, with the CLonDevice that replaced it.
                            if (tempTag.GetType().Name.Equals("CSiennaNode")) {
                                j = ((CSiennaNode) tempTag).group_addr;
                            } else if (tempTag.GetType().Name.Equals("CLonDevice")) {
                                j = ((CLonDevice) tempTag).group_id;
                            }

                            // groups holds boxed ints. ArrayList.Contains compares with Equals,
                            // and a boxed byte never equals a boxed int, so the byte group_addr is
                            // widened into the int j before the test.
                            if (grpLabel.Equals("<dummy>") || !groups.Contains(j)) {
								currentNode.Nodes.RemoveAt(i);
								i = i - 1;
							}
							i = i + 1;
						} while (i < currentNode.Nodes.Count);
					}

					// Collect the groups already shown
					i = 0;
					if (0 < currentNode.Nodes.Count) {
						do {
                            var tempTag =  currentNode.Nodes[i].Tag;
                            if (tempTag.GetType().Name.Equals("CSiennaNode")) {
                                j = ((CSiennaNode) tempTag).group_addr;
                                groupCheck.Add(j);
                            } else if (tempTag.GetType().Name.Equals("CLonDevice")) {
                                j = ((CLonDevice) tempTag).group_id;
                                groupCheck.Add(j);
                            }
                            i = i + 1;
                        } while (i < currentNode.Nodes.Count);
                    }

                    // Look for new groups to add
					i = 0;
					if (0 < groups.Count) {
						do {
							groupIndex = (int) groups[i];
							if (!groupCheck.Contains(groupIndex)) {
								groupName = GetGroupName(checkDomain, groupIndex);
								// Group addresses of 0x101 and above get the foreign device image;
								// GetGroupImageIndex uses the same threshold.
								if (groupIndex >= 0x101) {
									num2 = SiennaDeviceUtils.GetImageId("FOREIGN_DEVICE");
								} else {
									num2 = AppUtils.GetGroupImageIndex();
								}
								nodeTag = new CSiennaNode("Group");
								nodeTag.domain_id_low = checkDomain.id_low;
								nodeTag.nv_selector_hi = checkDomain.id_high;
								nodeTag.nv_selector_lo = checkDomain.id_random;
								// The byte cast keeps only the low 8 bits, so group 0x105 is
								// stored as 5 in group_addr. For foreign domains the tag is
								// replaced below by the device, whose group_id is what the merge
								// pass reads.
								nodeTag.group_addr = (byte) groupIndex;
								nodeTag.nodeLabel = groupName;
								var domainLabel = GetDomainName(checkDomain);
								label = domainLabel + "\r\n" + groupName;
								TreeNode groupChildNode = new TreeNode(groupName);
								currentNode.Nodes.Add(groupChildNode);
								groupChildNode.Tag = nodeTag;
								groupChildNode.ImageIndex = num2;
								groupChildNode.SelectedImageIndex = num2;
								groupChildNode.ToolTipText = label;
								// An id_high of 0xff is the test GetDomainName uses for the
								// foreign-devices label. Such groups become leaves tagged with the
								// device and get no placeholder.
								if (checkDomain.id_high != 0xff) {
									nodeTag = new CSiennaNode("DevGroup");
									nodeTag.nodeLabel = "<dummy>";
									devGroupDummyNode = new TreeNode("<dummy>");
									devGroupDummyNode.Tag = nodeTag;
									groupChildNode.Nodes.Add(devGroupDummyNode);
								} else {
									logicalDev = m_devMgr.GetLonDevice(groupIndex);
									groupChildNode.Tag = logicalDev;
								}
							}
							++i;
						} while (i < groups.Count);
					}
				} else {
					num2 = 0;
					if (0 < groups.Count) {
						do {
							groupIndex = (int) groups[num2];
							label = this.GetGroupName(checkDomain, groupIndex);
							if (groupIndex >= 0x101)
							{
								groupImageId = SiennaDeviceUtils.GetImageId("FOREIGN_DEVICE");
							}
							else
							{
								groupImageId = AppUtils.GetGroupImageIndex();
							}
							nodeTag = new CSiennaNode("Group");
							nodeTag.domain_id_low = checkDomain.id_low;
							nodeTag.nv_selector_hi = checkDomain.id_high;
							nodeTag.nv_selector_lo = checkDomain.id_random;
							nodeTag.group_addr = (byte) groupIndex;
							nodeTag.nodeLabel = label;
							var domainLabel = this.GetDomainName(checkDomain);
							groupName = domainLabel + "\r\n" + label;
							groupNode = new TreeNode(label);
							currentNode.Nodes.Add(groupNode);
							groupNode.Tag = nodeTag;
							groupNode.ImageIndex = groupImageId;
							groupNode.SelectedImageIndex = groupImageId;
							groupNode.ToolTipText = groupName;
							// The same 0xff test as above, made after a round trip through a
							// string.
							if (byte.Parse(checkDomain.id_high.ToString()) != 0xff)
							{
								nodeTag = new CSiennaNode("DevGroup");
								nodeTag.nodeLabel = "<dummy>";
								childNode = new TreeNode("<dummy>");
								childNode.Tag = nodeTag;
								groupNode.Nodes.Add(childNode);
							}
							else
							{
								logicalDev = m_devMgr.GetLonDevice(groupIndex);
								groupNode.Tag = logicalDev;
							}
							++num2;
						} while (num2 < groups.Count);
                    }
                }
            } else if (nodeType.Equals("Group")) {
                // A Group node without a parent is left untouched.
                if (currentNode.Parent != null) {
                    groupDomain = default;
                    groupDomain.id_low = nodeTag.domain_id_low;
                    groupDomain.id_high = nodeTag.nv_selector_hi;
                    groupDomain.id_random = nodeTag.nv_selector_lo;
                    int addr = nodeTag.group_addr;
                    ArrayList devSets = m_devMgr.GetDevgroups(groupDomain, addr);
                    if (currentNode.Nodes.Count != 0) {
	                    i = 0;
                        if (0 < currentNode.Nodes.Count) {
                            do {
                                var deviceSetName = currentNode.Nodes[i].Text;
                                // Every child of a Group node must carry a CSiennaNode tag.
                                // element_addr is widened to int so Contains can match the boxed
                                // ints in devSets.
                                element = ((CSiennaNode) (currentNode.Nodes[i].Tag)).element_addr;

                                if (deviceSetName.Equals("<dummy>") || !devSets.Contains(element)) {
									currentNode.Nodes.RemoveAt(i);
									i = i - 1;
								}
								i = i + 1;
							} while (i < currentNode.Nodes.Count);
                        }

                        // Collect the device sets already shown
                        i = 0;
                        if (0 < currentNode.Nodes.Count) {
                            do {
                                element = ((CSiennaNode) currentNode.Nodes[i].Tag).element_addr;
                                groupCheck.Add(element);
                                i = i + 1;
                            } while (i < currentNode.Nodes.Count);
                        }

                        // Look for new device sets to add
                        i = 0;
                        if (0 < devSets.Count) {
                            do {
                                element = (int) devSets[i];
                                if (!groupCheck.Contains(element)) {
                                    devGroupName = GetDevGroupName(groupDomain, addr, element);
                                    nodeTag = new CSiennaNode("DevGroup");
                                    nodeTag.domain_id_low = groupDomain.id_low;
                                    nodeTag.nv_selector_hi = groupDomain.id_high;
                                    nodeTag.nv_selector_lo = groupDomain.id_random;
                                    nodeTag.group_addr = (byte) addr;
                                    nodeTag.element_addr = (byte) element;
                                    nodeTag.nodeLabel = devGroupName;
                                    var domainLabel = this.GetDomainName(groupDomain);
                                    label = domainLabel + "\r\n" + this.GetGroupName(groupDomain, addr);
                                    label = label + "\r\n" + devGroupName;
                                    TreeNode deviceSetChildNode = new TreeNode(devGroupName);
                                    currentNode.Nodes.Add(deviceSetChildNode);
                                    deviceSetChildNode.Tag = nodeTag;
                                    deviceSetChildNode.ImageIndex = AppUtils.GetDeviceSetImageIndex();
                                    deviceSetChildNode.SelectedImageIndex = AppUtils.GetDeviceSetImageIndex();
                                    deviceSetChildNode.ToolTipText = label;
                                    // The placeholder under a device set is tagged with a
                                    // CSiennaDevice, not a CSiennaNode. The DevGroup pass casts
                                    // every child's tag to CSiennaDevice, so any other tag would
                                    // throw there.
                                    CSiennaDevice dummyDevice2 = new CSiennaDevice();
                                    dummyDevice2.device_label = "<dummy>";
                                    var devSetDummyNode = new TreeNode(dummyDevice2.device_label);
                                    devSetDummyNode.Tag = dummyDevice2;
                                    deviceSetChildNode.Nodes.Add(devSetDummyNode);
                                }
                                ++i;
                            } while (i < devSets.Count);
                        }
                    } else {
	                    i = 0;
                        if (0 < devSets.Count) {
                            var domainIdLow = groupDomain.id_low;
                            var domainIdHigh = groupDomain.id_high;
                            var domainIdRandom = groupDomain.id_random;
                            var groupAddr = (byte) addr;
                            do {
                                int devSetIndex = (int) devSets[i];
                                devGroupName = GetDevGroupName(groupDomain, addr, devSetIndex);
                                nodeTag = new CSiennaNode("DevGroup");
                                nodeTag.domain_id_low = domainIdLow;
                                nodeTag.nv_selector_hi = domainIdHigh;
                                nodeTag.nv_selector_lo = domainIdRandom;
                                nodeTag.group_addr = groupAddr;
                                nodeTag.element_addr = (byte) devSetIndex;
                                nodeTag.nodeLabel = devGroupName;
                                var domainLabel = this.GetDomainName(groupDomain);
                                label = domainLabel + "\r\n" + this.GetGroupName(groupDomain, addr);
                                label = label + "\r\n" + devGroupName;
                                childNode = new TreeNode(devGroupName);
                                currentNode.Nodes.Add(childNode);
                                childNode.Tag = nodeTag;
                                childNode.ImageIndex = AppUtils.GetDeviceSetImageIndex();
                                childNode.SelectedImageIndex = AppUtils.GetDeviceSetImageIndex();
                                childNode.ToolTipText = label;
                                CSiennaDevice dummyDevice = new CSiennaDevice();
                                dummyDevice.device_label = "<dummy>";
                                groupDummyNode = new TreeNode(dummyDevice.device_label);
                                groupDummyNode.Tag = dummyDevice;
                                childNode.Nodes.Add(groupDummyNode);
                                ++i;
                            } while (i < devSets.Count);
                        }
                    }
                }
            } else if (nodeType.Equals("DevGroup") && currentNode.Parent != null && currentNode.Parent.Parent != null) {
                // The DevGroup branch needs a parent and a grandparent. The element address in j
                // stays fixed for the tooltips built below.
                sienna_domain domainScan = default;
                domainScan.id_low = nodeTag.domain_id_low;
                domainScan.id_high = nodeTag.nv_selector_hi;
                domainScan.id_random = nodeTag.nv_selector_lo;
                int groupAddr = nodeTag.group_addr;
                j = nodeTag.element_addr;
                ArrayList elementCollection = m_devMgr.GetElements(domainScan, groupAddr, j);
                if (currentNode.Nodes.Count != 0) {
	                i = 0;
                    if (0 < currentNode.Nodes.Count) {
                        do {
                            var deviceLabel = currentNode.Nodes[i].Text;
                            // Every child of a DevGroup node, the placeholder included, must carry
                            // a CSiennaDevice tag, or this cast throws.
                            logicalDev = (CSiennaDevice) currentNode.Nodes[i].Tag;
                            if (deviceLabel.Equals("<dummy>") || !elementCollection.Contains(logicalDev)) {
                                currentNode.Nodes.RemoveAt(i);
								i = i - 1;
							}
							i = i + 1;
						} while (i < currentNode.Nodes.Count);
					}
					i = 0;
					if (0 < currentNode.Nodes.Count) {
						do {
							logicalDev = (CSiennaDevice) currentNode.Nodes[i].Tag;
							label = logicalDev.device_label;
							// Surviving device nodes take their text and image from the tag again,
							// so renamed devices and changed states show up.
							currentNode.Nodes[i].Text = label;
							imageId = logicalDev.image_id;
							currentNode.Nodes[i].ImageIndex = imageId;
							currentNode.Nodes[i].SelectedImageIndex = imageId;
							// Devices are tracked by Equals on CSiennaDevice, so a device already
							// shown is not added twice.
							groupCheck.Add(logicalDev);
							i = i + 1;
						} while (i < currentNode.Nodes.Count);
					}

					// Find devices to add
					imageId = 0;
					// imageId serves here as the index into elementCollection.
					if (0 < elementCollection.Count) {
						do {
							logicalDev = (CSiennaDevice) elementCollection[imageId];
							if (!groupCheck.Contains(logicalDev)) {
								label = logicalDev.device_label;
								int image = logicalDev.image_id;
								groupName = label + "\r\n" + this.GetDomainName(domainScan);
								groupName = groupName + "\r\n" + this.GetGroupName(domainScan, groupAddr);
								groupName = groupName + "\r\n" + this.GetDevGroupName(domainScan, groupAddr, j);
								childNode = new TreeNode(label);
								currentNode.Nodes.Add(childNode);
								childNode.Tag = logicalDev;
								childNode.ImageIndex = image;
								childNode.SelectedImageIndex = image;
								childNode.ToolTipText = groupName;
							}
							imageId = imageId + 1;
						} while (imageId < elementCollection.Count);
					}
                } else {
	                imageId = 0;
	                if (0 < elementCollection.Count) {
		                do {
			                logicalDev = (CSiennaDevice) elementCollection[imageId];
			                label = logicalDev.device_label;
			                int image = logicalDev.image_id;
			                groupName = label + "\r\n" + this.GetDomainName(domainScan);
			                groupName = groupName + "\r\n" + this.GetGroupName(domainScan, groupAddr);
			                groupName = groupName + "\r\n" + this.GetDevGroupName(domainScan, groupAddr, j);
			                childNode = new TreeNode(label);
			                currentNode.Nodes.Add(childNode);
			                childNode.Tag = logicalDev;
			                childNode.ImageIndex = image;
			                childNode.SelectedImageIndex = image;
			                childNode.ToolTipText = groupName;
			                ++imageId;
		                } while (imageId < elementCollection.Count);
	                }
                }
            }
        }
    }

    /// <summary>
    /// This function ascends the tree node collection adding
    /// child nodes to the device display tree view.
    /// </summary>
    /// <param name="tnc">
    /// TreeNodeCollection instance that contains the starting
    /// collection of nodes to check for child nodes.
    /// </param>
    /// 
    public void AddNodesRecursive(System.Windows.Forms.TreeNodeCollection tnc)
    {
        TreeNode node;
        int i = 0;
        if (0 < tnc.Count)
        {
            do
            {
                node = tnc[i];
                // AddChildNodes runs before recursing so the placeholders are replaced by real
                // nodes first. A node that had no children before the call gets them loaded but is
                // not descended into.
                if (node.Nodes.Count > 0)
                {
                    this.AddChildNodes(node);
                    this.AddNodesRecursive(node.Nodes);
                }
                else
                {
                    this.AddChildNodes(node);
                }
                ++i;
            }
            while (i < tnc.Count);
        }
    }

    /// <summary>
    /// This function fills the list view in the main window
    /// with data.  For the case of the device System View,
    /// the selected domain is used to populate the list view display.
    /// </summary>
    /// <param name="currentNode">
    /// The selected node in the tree view.
    /// </param>
    public void FillListView(TreeNode currentNode)
    {
        m_displayList.Items.Clear();

        // For a leaf the list is left empty, since it was cleared above.
        if (currentNode.Nodes.Count > 0)
        {
            try
            {
                // The location panel shows the full path with the location text replaced by a
                // space and a space added after each comma.
                var locationText = currentNode.FullPath.Replace(ResourceHelper.GetLocationTxt(), " ");
                locationText = locationText.Replace(",", ", ");
                CDisplayUtil.UpdateLocationPanel(locationText);
                int childIndex = 0;
                while (childIndex < currentNode.Nodes.Count)
                {
                    AddListItems(currentNode.Nodes[childIndex]);
                    childIndex = childIndex + 1;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.TargetSite.Name + "::" + ResourceHelper.GetString("error_listviewfill"),
                                ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }

    /// <summary>
    /// This function fills the list view data in the main window.
    /// </summary>
    /// <param name="currentNode">
    /// The TreeNode currently selected by the user.
    /// </param>
    /// 
    public void AddListItems(TreeNode currentNode)
    {
        var item = new ListViewItem(currentNode.Text);

        m_displayList.Items.Add(item);
        // The list item is tagged with the tree node itself. RefreshListView and
        // ShowServicePinMsgSender cast Tag back to TreeNode.
        item.Tag = currentNode;
        item.ImageIndex = currentNode.ImageIndex;
        item.ToolTipText = currentNode.ToolTipText;
    }

    /// <summary>
    /// This function updates only the items which are in the
    /// list view control.
    /// </summary>
    /// <param name="currentNode">
    /// TreeNode object that references the domain node for the
    /// system which is the current selected subgroup in the
    /// root of the tree view.
    /// </param>
    /// 
    public void RefreshListView(TreeNode currentNode)
    {
        try
        {
            int childIndex;
            int itemIndex = 0;
            TreeNode listedNode;
            TreeNode itemNode;
            bool keepItem;
            ListViewItem item;
            TreeNode childNode;
            bool notListed;
            while (itemIndex < m_displayList.Items.Count)
            {
                keepItem = false;
                itemNode = (TreeNode) m_displayList.Items[itemIndex].Tag;
                if (currentNode.Parent != null)
                {
                    int containsNode;
                    // An item stays when its node is a child of currentNode or of its parent, i.e.
                    // a sibling of currentNode. At the root only children count.
                    if (!currentNode.Nodes.Contains(itemNode) && !currentNode.Parent.Nodes.Contains(itemNode))
                    {
                        containsNode = 0;
                    }
                    else
                    {
                        containsNode = 1;
                    }
                    keepItem = (byte) containsNode != 0;
                }
                else
                {
                    keepItem = currentNode.Nodes.Contains(itemNode);
                }
                if (!keepItem)
                {
                    m_displayList.Items.RemoveAt(itemIndex);
                    // Stepping back after RemoveAt keeps the item that moved into this slot from
                    // being skipped.
                    itemIndex = itemIndex - 1;
                }
                itemIndex = itemIndex + 1;
            }
            childIndex = 0;
            while (childIndex < currentNode.Nodes.Count)
            {
                notListed = true;
                childNode = currentNode.Nodes[childIndex];
                var listIndex = 0;
                while (listIndex < m_displayList.Items.Count)
                {
                    listedNode = (TreeNode) m_displayList.Items[listIndex].Tag;
                    // An item already listed takes the node's current text and image; a child not
                    // yet listed is appended.
                    if (childNode.Equals(listedNode))
                    {
                        notListed = false;
                        item = m_displayList.Items[listIndex];
                        item.Text = listedNode.Text;
                        item.ImageIndex = listedNode.ImageIndex;
                    }
                    listIndex = listIndex + 1;
                }
                if (notListed)
                {
                    this.AddListItems(childNode);
                }
                childIndex = childIndex + 1;
            }
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.TargetSite.Name + "::" + ResourceHelper.GetString("error_refreshlistview"),
                            ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// This function inserts GroupBox behavior in the ListView for the
    /// Blueprint and for the Icon List.
    /// </summary>
    /// <param name="iconList">
    /// A ListView object that references the Icon List.  The ListView
    /// used for the Blueprint has this object as the argument.
    /// </param>
    /// 
    public void SetGroups(ListView iconList)
    {
        IEnumerator itemEnumerator;
        iconList.Groups.Clear();
        var hashtable = CreateGroupsTable(iconList);
        ListViewGroup[] groups = new ListViewGroup[hashtable.Count];
        hashtable.Values.CopyTo(groups, 0);
        // Groups are sorted in the same order as the icon list's own Sorting setting.
        Array.Sort(groups, new CListViewGroupSorter(iconList.Sorting));
        iconList.Groups.AddRange(groups);
        itemEnumerator = iconList.Items.GetEnumerator();
        if (itemEnumerator.MoveNext())
        {
            do
            {
                var item = (ListViewItem) itemEnumerator.Current;
                // Every item must have a second subitem, set by PopulateBlueprint; items whose
                // label has no group in the table end up with a null Group.
                var label = item.SubItems[1].Text;
                item.Group = (ListViewGroup) hashtable[label];
            }
            while (itemEnumerator.MoveNext());
        }
    }

    /// <summary>
    /// This function fills the ListView used for the Blueprint
    /// with data, and it fills the ListView used for the Icon list
    /// using a blank coordinate for the image.
    /// </summary>
    /// <param name="Blueprint">
    /// The ListView used for the blueprint.
    /// </param>
    /// <param name="iconList">
    /// The ListView used for the Icon List.
    /// </param>
    /// 
    public bool PopulateBlueprint(ListView Blueprint, ListView iconList)
    {
        CSiennaDevice siennaDevice;
        ListViewItem lvitem;
        string label;
        sienna_domain domainId;
        int groupAddr, elementIndex;
        bool populated = false;
        try
        {
            Blueprint.Items.Clear();
            iconList.Items.Clear();
            int deviceIndex;
            string deviceLabel;
            int deviceCount;
            ArrayList devices = m_devMgr.GetAllDevices();
            deviceCount = devices.Count;
            if (deviceCount > 0)
            {
                deviceIndex = 0;
                while (deviceIndex < deviceCount)
                {
                    siennaDevice = (CSiennaDevice) devices[deviceIndex];
                    deviceLabel = siennaDevice.device_label;
                    lvitem = new ListViewItem(deviceLabel);
                    lvitem.Tag = siennaDevice;
                    domainId = default;
                    domainId.id_low = siennaDevice.domain_id_low;
                    domainId.id_high = siennaDevice.nv_selector_hi;
                    domainId.id_random = siennaDevice.nv_selector_lo;
                    groupAddr = siennaDevice.group_addr;
                    elementIndex = siennaDevice.element_addr;
                    lvitem.ImageIndex = siennaDevice.image_id;
                    var strDomain = GetDomainName(domainId);
                    label = deviceLabel + "\r\n" + strDomain;
                    label = label + "\r\n" + GetGroupName(domainId, groupAddr);
                    label = label + "\r\n" + GetDevGroupName(domainId, groupAddr, elementIndex);
                    lvitem.ToolTipText = label;
                    System.Drawing.Point coordinate;
                    // Each call loads the whole tree through AddNodesRecursive before searching,
                    // so the tree is reloaded once per device. The result is stored as the second
                    // subitem, which SetGroups and CreateGroupsTable read.
                    var strgrp = GetListViewItemGroup(domainId, groupAddr, elementIndex);
                    lvitem.SubItems.Add(strgrp);
                    // A device goes on the blueprint only when both coordinates are positive, and
                    // into the icon list only when both are zero. A device with one coordinate
                    // zero and the other positive, or with a negative one, appears in neither
                    // list.
                    if (siennaDevice.posX > 0)
                    {
	                    if (siennaDevice.posY > 0) {
		                    Blueprint.Items.Add(lvitem);
		                    coordinate = new System.Drawing.Point(siennaDevice.posX, siennaDevice.posY);
		                    lvitem.Position = coordinate;
	                    }
                    }
                    if (siennaDevice.posX == 0 && siennaDevice.posY == 0) {
	                    iconList.Items.Add(lvitem);
                    }
                    deviceIndex = deviceIndex + 1;
                }
            }
            // Groups are built only after every item is in the icon list, because they are derived
            // from the items' second subitems.
            this.SetGroups(iconList);
            populated = true;
        }
        catch (Exception)
        {
            // Any exception yields false, and both lists may be left partly filled.
            populated = false;
        }
        return populated;
    }

    /// <summary>
    /// This function updates only the items which are in the
    /// list view control.
    /// </summary>
    /// <param name="Blueprint">
    /// The ListView control that acts as the device blueprint
    /// used for a view of the device arrangement on a familiar
    /// building floor plan.
    /// </param>
    /// <param name="iconList">
    /// The ListView control that contains the device data which
    /// has not been positioned on the blueprint.
    /// </param>
    /// 
    public void RefreshBlueprint(ListView Blueprint, ListView iconList)
    {
        try
        {
            int iconIndex, blueprintIndex, iconDeviceIndex, blueprintDeviceIndex, itemCount;
            ArrayList arrDevices = m_devMgr.GetAllDevices();
            CSiennaDevice device, device2;
            int deviceCount = arrDevices.Count;
            itemCount = Blueprint.Items.Count;
            blueprintIndex = 0;
            while (blueprintIndex < itemCount)
            {
                var blueprintDevice = (CSiennaDevice) Blueprint.Items[blueprintIndex].Tag;
                blueprintDeviceIndex = 0;
                while (blueprintDeviceIndex < deviceCount)
                {
                    device = (CSiennaDevice) arrDevices[blueprintDeviceIndex];
                    if (device.Equals(blueprintDevice))
                    {
                        // Only the image index follows the device list here. Positions, labels and
                        // which items are listed stay as they are.
                        Blueprint.Items[blueprintIndex].ImageIndex = device.image_id;
                    }
                    blueprintDeviceIndex = blueprintDeviceIndex + 1;
                }
                blueprintIndex = blueprintIndex + 1;
            }
            itemCount = iconList.Items.Count;
            iconIndex = 0;
            while (iconIndex < itemCount)
            {
                var iconDevice = (CSiennaDevice) iconList.Items[iconIndex].Tag;
                iconDeviceIndex = 0;
                while (iconDeviceIndex < deviceCount)
                {
                    device2 = (CSiennaDevice) arrDevices[iconDeviceIndex];
                    if (device2.Equals(iconDevice))
                    {
                        iconList.Items[iconIndex].ImageIndex = device2.image_id;
                    }
                    iconDeviceIndex = iconDeviceIndex + 1;
                }
                iconIndex = iconIndex + 1;
            }
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.TargetSite.Name + "::" + ResourceHelper.GetString("error_refreshblueprint"),
                            ResourceHelper.GetCaption());
        }
    }

    /// <summary>
    /// This function refreshes the entire display
    /// if info contained within it changes.
    /// </summary>
    public void RefreshDisplay()
    {
        if (m_displayTree.Nodes.Count > 0)
        {
            // A selected node is required whenever the tree has nodes, since SelectedNode is used
            // without a test.
            if (m_displayTree.SelectedNode.Nodes.Count > 0)
            {
                var nodeColl = m_displayTree.SelectedNode.Nodes;
                foreach (TreeNode node in nodeColl) {
	                // Texts are reset from the tags first, so the refreshes below start from
	                // current labels.
	                if (node.Tag.GetType().Name.Equals("CSiennaNode")) {
		                var nodeTag = (CSiennaNode) node.Tag;
		                node.Text = nodeTag.nodeLabel;
	                } else {
		                var nodeDevice = (CSiennaDevice) node.Tag;
		                node.Text = nodeDevice.device_label;
	                }
                }
            }
            RefreshTreeView(m_displayTree.SelectedNode);
            RefreshListView(m_displayTree.SelectedNode);
            // The parent level is refreshed too and fully expanded, so siblings of the selection
            // reflect the change.
            if (m_displayTree.SelectedNode.Parent != null)
            {
                RefreshTreeView(m_displayTree.SelectedNode.Parent);
                RefreshListView(m_displayTree.SelectedNode.Parent);
                m_displayTree.SelectedNode.Parent.ExpandAll();
            }
        }
    }

    /// <summary>
    /// This function produces a string which represents
    /// the neuron id of the unique Neuron Chip and the
    /// module which powers it.
    /// </summary>
    /// <param name="neuronID">
    /// A nid_struct structure containing the six nid_bits
    /// which comprise the neuron id.
    /// </param>
    /// <returns>
    /// A String that contains the value which represents the
    /// concatenated nid_bits that define the neuron id for
    /// the neuron chip.
    /// </returns>
    public string GetNeuronId(nid_struct neuronID)
    {
        var neuronString = string.Empty;
        var nidBit0 = neuronID.nid_bit0;
        // Each byte is written as two hex digits, with a leading zero below 0x10. Bytes 0x0A,
        // 0xFF, 0x01, 0x20, 0x3C, 0x07 give "0AFF01203C07" after the upper-casing at the end,
        // always twelve characters.
        if (nidBit0 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit0, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit0, 0x10);
        }
        byte nidBit1 = neuronID.nid_bit1;
        if (nidBit1 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit1, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit1, 0x10);
        }
        byte nidBit2 = neuronID.nid_bit2;
        if (nidBit2 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit2, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit2, 0x10);
        }
        byte nidBit3 = neuronID.nid_bit3;
        if (nidBit3 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit3, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit3, 0x10);
        }
        byte nidBit4 = neuronID.nid_bit4;
        if (nidBit4 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit4, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit4, 0x10);
        }
        byte nidBit5 = neuronID.nid_bit5;
        if (nidBit5 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit5, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit5, 0x10);
        }
        return neuronString.ToUpper();
    }

    /// <summary>
    /// This function produces a string which represents
    /// the neuron id of the unique Neuron Chip on the module.
    /// </summary>
    /// <param name="nodeDevice">
    /// A CLonDevice instance that contains the neuron id
    /// for the Neuron Chip on the module which contains it.
    /// </param>
    /// <returns>
    /// A String that contains the value which represents the
    /// concatenated nid_bits that define the neuron id for
    /// the neuron chip.
    /// </returns>
    public string GetNeuronId(CLonDevice nodeDevice)
    {
        var neuronString = string.Empty;
        nid_structs nid = nodeDevice.nid;
        var nidBit0 = nid.nid_bit0;
        // Same formatting as the nid_struct overload, read from the device's nid_structs.
        if (nidBit0 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit0, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit0, 0x10);
        }
        byte nidBit1 = nid.nid_bit1;
        if (nidBit1 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit1, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit1, 0x10);
        }
        byte nidBit2 = nid.nid_bit2;
        if (nidBit2 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit2, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit2, 0x10);
        }
        byte nidBit3 = nid.nid_bit3;
        if (nidBit3 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit3, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit3, 0x10);
        }
        byte nidBit4 = nid.nid_bit4;
        if (nidBit4 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit4, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit4, 0x10);
        }
        byte nidBit5 = nid.nid_bit5;
        if (nidBit5 <= 0xf)
        {
            neuronString = neuronString + "0" + System.Convert.ToString(nidBit5, 0x10);
        }
        else
        {
            neuronString = neuronString + System.Convert.ToString(nidBit5, 0x10);
        }
        return neuronString.ToUpper();
    }

    /// <summary>
    /// This function handles the visibility of non-standard
    /// properties: those properties which do not apply to all
    /// devices in the system.
    /// </summary>
    /// <param name="nodeDevice">
    /// A CSiennaDevice instance that references the device whose
    /// non-standard properties are to be updated in the system
    /// device display window.
    /// </param>
    /// <returns>
    /// True when the non-standard properties can be displayed,
    /// false otherwise.
    /// </returns>
    public bool NonStdPropertyVis(CSiennaDevice nodeDevice)
    {
        var sType = nodeDevice.GetType().Name;
        bool visible;
        var assignAllowed = SiennaDeviceUtils.GetChannelAssignAllowed(nodeDevice);
        // Types are matched by exact class name, so subclasses of these types are not included. A
        // CSiennaSerial counts only when channel assignment is allowed for it.
        if (!sType.Equals("CSiennaAMDR") &&
             !sType.Equals("CSiennaAMDU") &&
             !sType.Equals("CSiennaAMD") &&
             !sType.Equals("CSiennaAMDN") &&
             !sType.Equals("CSiennaAMDRU") &&
             !sType.Equals("CSiennaAMD10V") &&
             !sType.Equals("CSiennaAMD10VN") &&
             !sType.Equals("CSiennaAM1C") &&
             !sType.Equals("CSiennaAM1CN") &&
             !sType.Equals("CSiennaAM2POS") &&
             !sType.Equals("CSiennaAM2POSN") &&
             !sType.Equals("CSiennaSMT") &&
             !sType.Equals("CSiennaPT1000") &&
             !sType.Equals("CSiennaSM1B") &&
             !sType.Equals("CSiennaSM1LT") &&
             !sType.Equals("CSiennaSMTMP") &&
             !sType.Equals("CSiennaSMTMPN") &&
             !sType.Equals("CSiennaSMN") &&
             !sType.Equals("CSiennaRF") &&
             !(sType.Equals("CSiennaSerial") && assignAllowed))
        {
            visible = false;
        }
        else
        {
            visible = true;
        }
        return visible;
    }

    /// <summary>
    /// This function handles the visibility of the display
    /// channel control for the device.
    /// </summary>
    /// <param name="nodeDevice">
    /// A CSiennaDevice instance that references the device whose
    /// non-standard properties are to be updated in the system
    /// device display window.
    /// </param>
    /// <returns>
    /// True when the display channel state can be displayed,
    /// false otherwise.
    /// </returns>
    public bool DisplayChannelVis(CSiennaDevice nodeDevice)
    {
        var sType = nodeDevice.GetType().Name;
        bool visible = false;
        var assignAllowed = SiennaDeviceUtils.GetChannelAssignAllowed(nodeDevice);
        // Only a master RF device, a master serial device with channel assignment allowed, or any
        // CSiennaSMN shows the channel control; every other type gets false.
        if (sType.Equals("CSiennaRF"))
        {
            sbyte masterDev;
            if (((CSiennaRF) nodeDevice).masterDev)
            {
                masterDev = 1;
            }
            else
            {
                masterDev = 0;
            }
            visible = masterDev != 0;
        }
        else if (sType.Equals("CSiennaSerial"))
        {
            var sSerial = (CSiennaSerial) nodeDevice;
            if (assignAllowed && sSerial.masterDev)
            {
                visible = true;
            }
            else
            {
                visible = false;
            }
        }
        else if (sType.Equals("CSiennaSMN"))
        {
            sbyte isSMN;
            if (sType.Equals("CSiennaSMN"))
            {
                isSMN = 1;
            }
            else
            {
                isSMN = 0;
            }
            visible = isSMN != 0;
        }
        return visible;
    }

    /// <summary>
    /// This function uses the class type of the passed device
    /// object to determine which, if any, non-standard properties
    /// it has and returns them as a formatted text string.
    /// </summary>
    /// <param name="nodeDevice">
    /// The device whose non-std properties are obtained and
    /// returned to the caller in the display string.
    /// </param>
    /// <returns>
    /// A string containing the non std properties, if any.
    /// </returns>
    /// 
    public string GetNonStdProperty(CSiennaDevice nodeDevice)
    {
        string nonStdPropString;
        nonStdPropString = null;
        var sType = nodeDevice.GetType().Name;
        string[] a, textArray2, textArray3, textArray4, textArray5;
        var assignAllowed = SiennaDeviceUtils.GetChannelAssignAllowed(nodeDevice);

        if (sType.Equals("CSiennaAMDR"))
        {
            var brightness = System.Convert.ToString(((CSiennaAMDR) nodeDevice).brightness);
            nonStdPropString = ResourceHelper.GetString("c_brightness") + ": " + brightness + "%";
        }
        else if (sType.Equals("CSiennaAMDU"))
        {
            var brightness = System.Convert.ToString(((CSiennaAMDU) nodeDevice).brightness);
            nonStdPropString = ResourceHelper.GetString("c_brightness") + ": " + brightness + "%";
        }
        else if (sType.Equals("CSiennaAMD"))
        {
            var brightness = System.Convert.ToString(((CSiennaAMD) nodeDevice).brightness);
            nonStdPropString = ResourceHelper.GetString("c_brightness") + ": " + brightness + "%";
        }
        else if (sType.Equals("CSiennaAMDN"))
        {
            var brightness = System.Convert.ToString(((CSiennaAMDN) nodeDevice).brightness);
            nonStdPropString = ResourceHelper.GetString("c_brightness") + ": " + brightness + "%";
        }
        else if (sType.Equals("CSiennaAMDRU"))
        {
            var brightness = System.Convert.ToString(((CSiennaAMDRU) nodeDevice).brightness);
            nonStdPropString = ResourceHelper.GetString("c_brightness") + ": " + brightness + "%";
        }
        else if (sType.Equals("CSiennaAMD10V"))
        {
            var brightness = System.Convert.ToString(((CSiennaAMD10V) nodeDevice).brightness);
            nonStdPropString = ResourceHelper.GetString("c_brightness") + ": " + brightness + "%";
        }
        else if (sType.Equals("CSiennaAMD10VN"))
        {
            var brightness = System.Convert.ToString(((CSiennaAMD10VN) nodeDevice).brightness);
            nonStdPropString = ResourceHelper.GetString("c_brightness") + ": " + brightness + "%";
        }
        else if (sType.Equals("CSiennaAM1C"))
        {
            var current = ((CSiennaAM1C) nodeDevice).current;
            // Power is derived from the stored current and rounded to whole watts before display.
            var power = System.Convert.ToString(System.Math.Round(SiennaDeviceUtils.GetPowerValue(current, false)));
            nonStdPropString = ResourceHelper.GetString("c_power") + ": " + power + "W";
        }
        else if (sType.Equals("CSiennaAM1CN"))
        {
            var current = ((CSiennaAM1CN) nodeDevice).current;
            var power = System.Convert.ToString(System.Math.Round(SiennaDeviceUtils.GetPowerValue(current, false)));
            nonStdPropString = ResourceHelper.GetString("c_power") + ": " + power + "W";
        }
        else if (sType.Equals("CSiennaAM2POS"))
        {
            var positionActuator = (CSiennaAM2POS) nodeDevice;
            a = new[]
                    {
                        ResourceHelper.GetString("c_runtime"),
                        " ",
                        System.Convert.ToString(positionActuator.device_state2),
                        " ",
                        ResourceHelper.GetString("c_seconds")
                    };
            var runString = string.Concat(a);
            textArray2 = new[]
                           {
                               ResourceHelper.GetString("c_position"),
                               " ",
                               System.Convert.ToString(positionActuator.position),
                               " ",
                               "% ",
                               ResourceHelper.GetString("c_open")
                           };
            var posString = string.Concat(textArray2);
            nonStdPropString = runString + "\r\n" + posString;
        }
        else if (sType.Equals("CSiennaAM2POSN"))
        {
            var posActuator = (CSiennaAM2POSN) nodeDevice;
            textArray3 = new[]
                           {
                               ResourceHelper.GetString("c_runtime"),
                               " ",
                               System.Convert.ToString(posActuator.device_state2),
                               " ",
                               ResourceHelper.GetString("c_seconds")
                           };
            var posString = string.Concat(textArray3);
            textArray4 = new[]
                           {
                               ResourceHelper.GetString("c_position"),
                               " ",
                               System.Convert.ToString(posActuator.position),
                               " ",
                               "% ",
                               ResourceHelper.GetString("c_open")
                           };
            var shadePosition = string.Concat(textArray4);
            nonStdPropString = posString + "\r\n" + shadePosition;
        }
        else if (sType.Equals("CSiennaSM1B"))
        {
            var contState = ((CSiennaSM1B) nodeDevice).cont_state;
            // For a CSiennaSM1B whose contState passes none of these tests, the result stays null
            // rather than "".
            if (SiennaDeviceUtils.ContFnctInactive(contState))
            {
                nonStdPropString = ResourceHelper.GetString("c_cont_inactive_label");
            }
            else if (SiennaDeviceUtils.ContFnctOnOff(contState) ||
                      SiennaDeviceUtils.ContFnctOn(contState) ||
                      contState == 0)
            {
                nonStdPropString = ResourceHelper.GetString("c_cont_on_off_label");
            }
        }
        else if (sType.Equals("CSiennaSM1LT"))
        {
            var timerSetting = ((CSiennaSM1LT) nodeDevice).timer_setting;
            if (timerSetting == 0)
            {
                nonStdPropString = ResourceHelper.GetString("c_timer_inactive");
            }
            else
            {
                // timer_setting is used as an index into TimerSetting.timerMinutes. A value of 0
                // is handled above as inactive and never indexes the table.
                var minutes = TimerSetting.timerMinutes[timerSetting];
                nonStdPropString = ResourceHelper.GetString("c_timer_setting") + minutes + ResourceHelper.GetString("c_minutes");
            }
        }
        else if (sType.Equals("CSiennaSMTMP"))
        {
            var tempSensor = (CSiennaSMTMP) nodeDevice;
            textArray4 = new[]
                           {
                               ResourceHelper.GetString("c_tmp_setpoint"),
                               " ",
                               System.Convert.ToString(tempSensor.device_state2),
                               " ",
                               ResourceHelper.GetString("c_centigrade")
                           };
            var castString1 = string.Concat(textArray4);
            textArray5 = new[]
                           {
                               ResourceHelper.GetString("c_tmp_value"),
                               " ",
                               System.Convert.ToString(tempSensor.device_state1),
                               " ",
                               ResourceHelper.GetString("c_centigrade")
                           };
            var castString2 = string.Concat(textArray5);
            nonStdPropString = castString1 + "\r\n" + castString2;
        }
        else if (sType.Equals("CSiennaSMTMPN"))
        {
            var temperatureSensor = (CSiennaSMTMPN) nodeDevice;
            textArray5 = new[]
                           {
                               ResourceHelper.GetString("c_tmp_setpoint"),
                               " ",
                               System.Convert.ToString(temperatureSensor.setPoint),
                               " ",
                               ResourceHelper.GetString("c_centigrade")
                           };
            var pointString = string.Concat(textArray5);
            a = new[]
                           {
                               ResourceHelper.GetString("c_tmp_value"),
                               " ",
                               System.Convert.ToString(temperatureSensor.GetTemperature()),
                               " ",
                               ResourceHelper.GetString("c_centigrade")
                           };
            var valueString = string.Concat(a);
            textArray2 = new[]
                           {
                               ResourceHelper.GetString("c_tmp_offset"),
                               " ",
                               System.Convert.ToString(temperatureSensor.GetOffset()),
                               " ",
                               ResourceHelper.GetString("c_centigrade")
                           };
            var offsetString = string.Concat(textArray2);
            textArray3 = new[]
                           {
                               pointString,
                               "\r\n",
                               valueString,
                               "\r\n",
                               offsetString
                           };
            nonStdPropString = string.Concat(textArray3);
        }
        else if (sType.Equals("CSiennaPT1000"))
        {
            // The stored temperature is in hundredths of a degree, so 2150 is shown as 21.5.
            var temperature = ((CSiennaPT1000) nodeDevice).temperature / 100.0;
            textArray2 = new[]
                           {
                               ResourceHelper.GetString("c_tmp_value"),
                               " ",
                               System.Convert.ToString(temperature),
                               " ",
                               ResourceHelper.GetString("c_centigrade")
                           };
            nonStdPropString = string.Concat(textArray2);
        }
        else if (sType.Equals("CSiennaRF"))
        {
            var sRF = (CSiennaRF) nodeDevice;
            if (sRF.masterDev)
            {
                var chnls = System.Convert.ToString(sRF.numSetChannels);
                nonStdPropString = ResourceHelper.GetString("c_RF_cfg_channels") + ": " + chnls;
            }
            else
            {
                // A slave RF device shows its instance_id as its channel; a master shows how many
                // channels are configured.
                var channelStr = System.Convert.ToString(sRF.instance_id);
                nonStdPropString = ResourceHelper.GetString("c_channel") + ": " + channelStr;
            }
        }
        else if (sType.Equals("CSiennaSerial") && assignAllowed)
        {
            var sSerial = (CSiennaSerial) nodeDevice;
            if (sSerial.masterDev)
            {
                var chnls = System.Convert.ToString(sSerial.numSetChannels);
                nonStdPropString = ResourceHelper.GetString("c_SERIAL_cfg_channels") + ": " + chnls;
            }
            else
            {
                // A slave serial device shows device_state as its channel number.
                var chnlState = System.Convert.ToString(sSerial.device_state);
                nonStdPropString = ResourceHelper.GetString("c_channel") + ": " + chnlState;
            }
        }
        else if (sType.Equals("CSiennaSMN"))
        {
            var smn = (CSiennaSMN) nodeDevice;
            var smnString = System.Convert.ToString(smn.numSetChannels);
            nonStdPropString = ResourceHelper.GetString("c_SM8_cfg_channels") + ": " + smnString;
        }
        else
        {
            // Types not listed, and a CSiennaSerial without channel assignment, get an empty
            // string.
            nonStdPropString = "";
        }
        return nonStdPropString;
    }

    /// <summary>
    /// Updates the software release on the device properties list
    /// from the device passed.
    /// </summary>
    /// <param name="nodeDevice">
    /// A CSiennaDevice instance that references the device whose
    /// properties are to be updated in the system device display window.
    /// </param>
    /// <returns>
    /// Version string.
    /// </returns>
    /// 
    public string GetSWVersion(CSiennaDevice nodeDevice)
    {
        return SiennaDeviceUtils.GetSwVerStr(nodeDevice.sw_ver);
    }

    /// <summary>
    /// This method provides an interface into the import
    /// mechanism of the sienna application.  This
    /// function imports device data and the associated
    /// domain configuration files from the file system
    /// and imports it into the device data structure
    /// used by the sienna application.
    /// </summary>
    /// <param name="fileName">
    /// String specifier for a file name with a .xml
    /// file extension; used as the file source of
    /// domain, group, and device data.
    /// </param>
    /// <returns>
    /// True if the physical objects within the sienna
    /// configuration were created successfully
    /// and were initialized with respect to their position
    /// within the database of the sienna application.
    /// </returns>
    /// 
    public bool ImportFromXml(string fileName)
    {
        return this.m_devMgr.ImportFromXml(fileName);
    }

    /// <summary>
    /// This function returns the string used for displaying
    /// the canonical name of a domain in the System tree
    /// display.
    /// </summary>
    /// <param name="domainId">
    /// A reference to an opaque type that
    /// encapsulates the information that comprises the domain
    /// id.
    /// </param>
    /// <returns>
    /// A String that contains the text displayed for the domain
    /// as it is labeled in the tree view or the list view.
    /// </returns>
    /// 
    public string GetDomainName(sienna_domain domainId)
    {
        string domainName;
        domainName = this.m_devMgr.GetDomainLabel(domainId);
        // A label from the device manager always wins. Otherwise an id_high of 0xff gives the
        // foreign-devices label, and an id_low of 0 the unconfigured one. Any other domain is
        // named by the prefix plus id_low and id_random in decimal, so id_low 3 and id_random 17
        // give prefix + "3.17".
        if (string.IsNullOrEmpty(domainName))
        {
            if (domainId.id_high != 0xff)
            {
                if (domainId.id_low == 0)
                {
                    domainName = ResourceHelper.GetString("c_uncfg_devices");
                }
                else
                {
                    domainName = ResourceHelper.GetString("c_domain_str") + System.Convert.ToString(domainId.id_low) + "."
                          + System.Convert.ToString(domainId.id_random);
                }
            }
            else
            {
                domainName = ResourceHelper.GetString("c_foreign_devices");
            }
        }
        return domainName;
    }

    /// <summary>
    /// This function returns a string that represents
    /// the canonical name of a node in the device display window.
    /// It uses the domain ID data and the neuron group address
    /// to determine the name of the device group in the
    /// device display.
    /// </summary>
    /// <param name="domainId">
    /// A reference to an opaque type that
    /// encapsulates the information that comprises the domain
    /// id.
    /// </param>
    /// <param name="groupAddr">
    /// This value is globally unique and provides the
    /// neuron group address of the group to which the
    /// domain or device instance belongs.
    /// </param>
    /// <returns>
    /// A String that contains the text displayed for the group
    /// as it is labeled in the tree view or the list view.
    /// </returns>
    /// 
    public string GetGroupName(sienna_domain domainId, int groupAddr)
    {
        var groupName = this.m_devMgr.GetGroupLabel(domainId, groupAddr);
        if (string.IsNullOrEmpty(groupName))
        {
            // The fallbacks are tested in order: LON devices, the gateway group, then the name
            // table. An address matching none of them returns the manager's null or empty label
            // unchanged.
            if (groupAddr >= 0x101)
            {
                groupName = ResourceHelper.GetString("c_lon_devices");
            }
            else if (groupAddr == SiennaDeviceUtils.GetGatewayGAddr())
            {
                groupName = ResourceHelper.GetString("c_gateway_devices");
            }
            else if (groupAddr < AppUtils.GrpNameArray.Length)
            {
                groupName = ResourceHelper.GetString("c_group_str") + AppUtils.GrpNameArray[groupAddr];
            }
        }
        return groupName;
    }

    /// <summary>
    /// This function returns a string that represents
    /// the canonical name of a node in the device display window.
    /// It uses the domain ID data, the neuron group address, and the
    /// neuron element address, to determine the name of the node.
    /// </summary>
    /// <param name="domainId">
    /// A reference to an opaque type that
    /// encapsulates the information that comprises the domain
    /// id.
    /// </param>
    /// <param name="groupAddr">
    /// This value is globally unique and provides the
    /// neuron group address of the group to which the
    /// domain or device instance belongs.
    /// </param>
    /// <param name="elementAddr">
    /// This value is unique only within a specific
    /// group identified by a group address and a domain.
    /// </param>
    /// <returns>
    /// A String that contains the text displayed for the device set
    /// as it is labeled in the tree view or the list view.
    /// </returns>
    /// 
    public string GetDevGroupName(sienna_domain domainId, int groupAddr, int elementAddr)
    {
        string devGroupName;
        devGroupName = this.m_devMgr.GetDevgroupLabel(domainId, groupAddr, elementAddr);
        if (string.IsNullOrEmpty(devGroupName))
        {
            // Element 0 is tested first, so it always gets the master-devices label. The gateway
            // and base-module addresses follow, and any other element is named by prefix plus
            // number, e.g. prefix + "7".
            if (elementAddr == 0)
            {
                devGroupName = ResourceHelper.GetString("c_masterdevices_str");
            }
            else if (elementAddr == SiennaDeviceUtils.GetRFGatewayEAddr())
            {
                devGroupName = ResourceHelper.GetString("c_RF_gateways");
            }
            else if (elementAddr == SiennaDeviceUtils.GetEnoceanGatewayEAddr())
            {
                devGroupName = ResourceHelper.GetString("c_RFE_gateways");
            }
            else if (elementAddr == SiennaDeviceUtils.GetSerialGatewayEAddr())
            {
                devGroupName = ResourceHelper.GetString("c_SERIAL_gateways");
            }
            else if (elementAddr == SiennaDeviceUtils.GetSMNEAddr())
            {
                devGroupName = ResourceHelper.GetString("c_SM8_baseModule");
            }
            else if (elementAddr == SiennaDeviceUtils.GetTunnelGatewayEAddr())
            {
                devGroupName = ResourceHelper.GetString("c_RFT_gateways");
            }
            else
            {
                devGroupName = ResourceHelper.GetString("c_deviceset_str") + System.Convert.ToString(elementAddr);
            }
        }
        return devGroupName;
    }

    /// <summary>
    /// This function returns a string that is used to
    /// prompt the user for a response to a delete command.
    /// </summary>
    /// <param name="nodeDevice">
    /// A node in the tree view that a user has selected
    /// for deletion from the view.
    /// </param>
    /// <returns>
    /// The String that is used in the display of a MessageBox.
    /// </returns>
    /// 
    public string GetDeleteMsgTxt(object nodeDevice)
    {
        string message;
        if (nodeDevice.GetType().Name.Equals("CLonDevice"))
        {
            message = ResourceHelper.GetString("c_verify_delete");
        }
        else
        {
            // The multi-delete prompt is used when sibling_exists is set on the device.
            message = ((CSiennaDevice) nodeDevice).sibling_exists ? 
                 ResourceHelper.GetString("c_verify_multi_delete") : ResourceHelper.GetString("c_verify_delete");
        }
        return message;
    }

    /// <summary>
    /// This function causes a device to be removed from the
    /// sienna domain, whether logical or physical.
    /// </summary>
    /// <param name="nodeDevice">
    /// Device which is requested to be removed.
    /// </param>
    /// <param name="blueprint">
    /// A boolean determining whether or not the device
    /// is on the Bueprint display or not.
    /// </param>
    /// 
    public void RemoveDevice(object nodeDevice, bool blueprint)
    {
        CSiennaDevice sDevice;
        string deviceType;
        CSiennaSerial sSerial;
        CSiennaRF sRF;
        CSiennaSMN sSMN;
        CSiennaDevice ownedDevice;
        CSiennaSMN owner;
        CSiennaDevice owner2;
        int childIndex, rfChannelIndex, sm3ChannelIndex, serialChannelIndex;
        if (nodeDevice.GetType().Name.Equals("CLonDevice"))
        {
            var logicalDevice = (CLonDevice) nodeDevice;
            m_devMgr.RemoveDevice(logicalDevice);
        }
        else
        {
            sDevice = (CSiennaDevice) nodeDevice;
            deviceType = sDevice.GetType().Name;
            if (deviceType.Equals("CSiennaRF"))
            {
                sRF = (CSiennaRF) sDevice;
                if (sRF.masterDev)
                {
                    m_devMgr.RemoveDevice(sDevice);
                }
                else
                {
                    // A slave RF channel is removed only from its owner's ownedDevices list at its
                    // channel index; the owner stays registered. A master is removed through the
                    // device manager.
                    rfChannelIndex = sRF.GetChannelIndex();
                    sRF.owner.ownedDevices.RemoveAt(rfChannelIndex);
                }
            }
            else if (deviceType.Equals("CSiennaSerial"))
            {
                sSerial = (CSiennaSerial) sDevice;
                if (sSerial.masterDev)
                {
                    m_devMgr.RemoveDevice(sDevice);
                }
                else
                {
                    serialChannelIndex = sSerial.GetChannelIndex();
                    sSerial.owner.ownedDevices.RemoveAt(serialChannelIndex);
                }
            }
            else if (deviceType.Equals("CSiennaSMN"))
            {
                sSMN = (CSiennaSMN) sDevice;
                m_devMgr.RemoveDevice(sDevice);
            }
            else if (deviceType.Equals("CSiennaSM1"))
            {
                // GetOwner must return an object here, since its type is read without a test.
                // Channels of a CSiennaSMN leave only the owner's list; any other owner means
                // removal through the manager.
                ownedDevice = sDevice.GetOwner();
                if (ownedDevice.GetType().Name.Equals("CSiennaSMN"))
                {
                    owner = (CSiennaSMN) ownedDevice;
                    childIndex = owner.GetChannelIndex(sDevice);
                    owner.ownedDevices.RemoveAt(childIndex);
                }
                else
                {
                    m_devMgr.RemoveDevice(sDevice);
                }
            }
            else if (deviceType.Equals("CSiennaSM3"))
            {
                owner2 = sDevice.GetOwner();
                if (owner2.GetType().Name.Equals("CSiennaSMN"))
                {
                    var sSMN2 = (CSiennaSMN) owner2;
                    sm3ChannelIndex = sSMN2.GetChannelIndex(sDevice);
                    sSMN2.ownedDevices.RemoveAt(sm3ChannelIndex);
                }
                else
                {
                    m_devMgr.RemoveDevice(sDevice);
                }
            }
            else
            {
                m_devMgr.RemoveDevice(sDevice);
            }
        }
        // The display is refreshed only for the blueprint. When the selected node has no children
        // left, it is collapsed instead.
        if (blueprint)
        {
            if (m_displayTree.SelectedNode.Nodes.Count > 0)
            {
                RefreshDisplay();
            }
            else
            {
                m_displayTree.SelectedNode.Collapse();
            }
        }
    }

    /// <summary>
    /// This function sets the message which is displayed
    /// when a Neuron Service Pin command has been sent causing
    /// an available or added device to either join the current domain
    /// or to re-join an already commissioned device.  It also
    /// takes pains to find the node which hosts the device
    /// displayed in the message and it puts focus on the node
    /// in the device display window.
    /// </summary>
    /// <param name="neuronId">
    /// An nid_struct structure that uniquely identifies the
    /// Neuron Chip on a module.
    /// </param>
    /// <param name="tnc">
    /// A TreeNodeCollection that is passed for the purpose of scanning
    /// the device domain and its child nodes in the Tree View control.
    /// </param>
    /// <param name="insertModule">
    /// A bool that determines whether to create a message box
    /// for the system response to a proper neuron service pin
    /// message, or whether the passed node must be re-joined
    /// with the sienna domain.
    /// </param>
    /// 
    public void ShowServicePinMsgSender(nid_struct neuronId, TreeNodeCollection tnc, bool insertModule)
    {
        CLonDevice nodeDevice;
        // Reset first, because SetSenderNode keeps the first match and only assigns while
        // m_senderNode is null.
        m_senderNode = null;
        Form1 pForm1;
        string label;
        Form1 pForm2;

        try
        {
            SetSenderNode(neuronId, tnc);
            TreeNode itemNode;
            var senNode = m_senderNode;
            if (senNode != null)
            {
                m_displayTree.SelectedNode = senNode.Parent;
                RefreshTreeView(m_senderNode);
                m_displayTree.SelectedNode.Expand();
                FillListView(m_senderNode.Parent);
                // The sender node's tag must be a CLonDevice or derive from it.
                nodeDevice = (CLonDevice) m_senderNode.Tag;
                label = GetNeuronId(nodeDevice);
                var i = 0;
                while (i < m_displayList.Items.Count)
                {
                    itemNode = (TreeNode) m_displayList.Items[i].Tag;
                    // Every list entry whose device has the same neuron ID is coloured, not just
                    // the sender's own node. Every listed item must then be tagged with a device,
                    // because of the cast below.
                    if (itemNode.Equals(m_senderNode))
                    {
                        m_displayList.Items[i].ForeColor = System.Drawing.Color.FromArgb(197, 55, 47);
                    }
                    else
                    {
                        CLonDevice itemDevice = (CLonDevice) itemNode.Tag;
                        if (itemDevice.nid.Equals(nodeDevice.nid))
                        {
                            m_displayList.Items[i].ForeColor = System.Drawing.Color.FromArgb(197, 55, 47);
                        }
                    }
                    i = i + 1;
                }
                pForm1 = (Form1) System.Windows.Forms.Application.OpenForms["Form1"];
                pForm1.Activate();
                if (string.IsNullOrEmpty(label))
                {
                    if (insertModule)
                    {
                        MessageBox.Show(pForm1, ResourceHelper.GetString("c_inserted_device"),
                                         ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(pForm1, ResourceHelper.GetString("c_service_pin_msg"),
                                         ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    if (insertModule)
                    {
                        MessageBox.Show(pForm1,
                                         ResourceHelper.GetString("c_inserted_device") + "\r\nNeuron ID: " + label,
                                         ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(pForm1,
                                         ResourceHelper.GetString("c_service_pin_msg") + "\r\nNeuron ID: " + label,
                                         ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }
        catch (Exception exception)
        {
            pForm2 = (Form1) System.Windows.Forms.Application.OpenForms["Form1"];
            pForm2.Activate();
            MessageBox.Show(pForm2, exception.TargetSite.Name, ResourceHelper.GetCaption(),
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// This function determines the icon that is used in the
    /// device list information panel based upon the system state.
    /// </summary>
    /// <param name="domainId">
    /// Domain id used to request information about the domain's
    /// state in the sienna system.
    /// </param>
    /// <returns>
    /// The integer that represents the index of the icon used to depict
    /// the state of the domain with respect to the system.
    /// ImageId UCFG_DOMAIN: for unconfigured domains, ImageID SELECTED_DOMAIN:
    /// for the active domain, ImageId DOMAIN: for any domains other than the
    /// ones previously mentioned, ImageId FOREIGN_DOMAIN: for foreign domains.
    /// </returns>
    /// 
    public int GetDomainImageIndex(sienna_domain domainId)
    {
        int imageIndex;
        // The checks go in order: foreign (id_high 0xff), unconfigured (id_low 0), the active
        // domain by full struct equality, then any other domain.
        if (domainId.id_high != 0xff)
        {
            if (domainId.id_low == 0)
            {
                imageIndex = SiennaDeviceUtils.GetImageId("UCFG_DOMAIN");
            }
            else if (domainId.Equals(CSiennaDeviceMgr.m_activeDomain))
            {
                imageIndex = SiennaDeviceUtils.GetImageId("SELECTED_DOMAIN");
            }
            else
            {
                imageIndex = SiennaDeviceUtils.GetImageId("DOMAIN");
            }
        }
        else
        {
            imageIndex = SiennaDeviceUtils.GetImageId("FOREIGN_DOMAIN");
        }
        return imageIndex;
    }

    /// <summary>
    /// This function determines the icon that is used in the
    /// device list information panel based upon the system state.
    /// </summary>
    /// <param name="groupAddr">
    /// Group address used to request information about the group's
    /// state in the sienna system.
    /// </param>
    /// <returns>
    /// The integer that represents the index of the icon used to depict
    /// the state of the group with respect to the system.
    /// ImageId ID_FOREIGN_DEVICE: for foreign devices, ImageId ID_DEVICE_GROUP:
    /// for any groups other than the gateway or foreign devices group.
    /// </returns>
    /// 
    public int GetGroupImageIndex(int groupAddr)
    {
        int imageIndex;
        if (groupAddr >= 0x101)
        {
            imageIndex = SiennaDeviceUtils.GetImageId("FOREIGN_DEVICE");
        }
        else
        {
            imageIndex = AppUtils.GetGroupImageIndex();
        }
        return imageIndex;
    }

    /// <summary>
    /// This function invokes the method to handle the response
    /// to a nv update message delivered to the caller through
    /// an event.
    /// </summary>
    /// <param name="reportData">
    /// A nv_update_struct structure that contains the data
    /// values that are received from the network.
    /// </param>
    /// 
    public void OnReportValue(nv_update_struct reportData)
    {
        CSiennaDevice siNode;
        string siType;
        int k;
        var requestVector = new ArrayList();
        Form1 formObj;
        TreeNodeCollection rootNodes;
        TreeNode monNode;
        CSiennaAM2LC foundDevice;
        byte nv_sel_lo, nv_sel_hi, addr_e, addr_g;
        // Only id_low of the active domain is matched against the device. id_high and id_random of
        // the domain play no part in finding the device.
        var domainIndex = CSiennaDeviceMgr.m_activeDomain.id_low;

        addr_g = reportData.addr_g;
        addr_e = reportData.addr_e;
        nv_sel_lo = reportData.selector_lo;
        // Only the low four bits of selector_hi are compared; 0x35 becomes 5. The same mask is
        // used in every report handler below.
        nv_sel_hi = (byte) (reportData.selector_hi & 0xf);
        requestVector = m_devMgr.GetAllDevices();
        k = 0;

        // The loop does not stop at the first match, so one report can update several devices with
        // the same address.
        if (0 < requestVector.Count) {
            do {
                siNode = (CSiennaDevice) requestVector[k];
                siType = siNode.GetType().Name;
                if (addr_g == siNode.group_addr && domainIndex == siNode.domain_id_low &&
                    nv_sel_lo == siNode.nv_selector_lo && nv_sel_hi == siNode.nv_selector_hi) {
					// For a current-limited actuator the order is: alarm image, locate and show
					// its node, modal message, alarm log entry, then the flag. The flag is set
					// only after the message box is closed.
					if (siType.Equals("CSiennaAM2LC") && addr_e == siNode.element_addr) {
						foundDevice = (CSiennaAM2LC) siNode;
						foundDevice.image_id = SiennaDeviceUtils.GetImageId("AM2LC_ALARM");
						rootNodes = m_displayTree.Nodes;
						// Reset before the search, because SetMonitorNode only assigns when it
						// finds a match.
						m_monitorNode = null;
						SetMonitorNode(siNode, rootNodes);
						monNode = m_monitorNode;
						if (monNode != null) {
							m_displayTree.SelectedNode = monNode.Parent;
							RefreshTreeView(m_monitorNode);
							m_displayTree.SelectedNode.Expand();
							FillListView(m_monitorNode.Parent);
						}
						formObj = (Form1) System.Windows.Forms.Application.OpenForms["Form1"];
						formObj.Activate();
						MessageBox.Show(formObj, ResourceHelper.GetString("error_current_alarm"),
                                                   ResourceHelper.GetCaption(), MessageBoxButtons.OK,
                                                   MessageBoxIcon.Exclamation);
						m_devMgr.UpdateAlarmLog(ResourceHelper.GetString("error_current_alarm"));
						foundDevice.current_alarm = true;
					} else if (!siType.Equals("CSiennaAMDR") 
					       && !siType.Equals("CSiennaAMDU") 
					       && !siType.Equals("CSiennaAMD") 
					       && !siType.Equals("CSiennaAMD10V")
					       || addr_e != siNode.element_addr && addr_e != 0) {
						// && binds tighter than ||, so this branch runs for every type other than
						// CSiennaAMDR, CSiennaAMDU, CSiennaAMD and CSiennaAMD10V. It also runs for
						// one of those four when addr_e is nonzero and differs from its element
						// address. The else branch below therefore only gets those four dimmer
						// types when addr_e equals their element address or is 0.
						if (siType.Equals("CSiennaSMTMP") && addr_e == siNode.element_addr) {
							m_devMgr.UpdateThermostatSetting(reportData, siNode);
						} else if (siType.Equals("CSiennaAM1C") && addr_e == siNode.element_addr) {
							m_devMgr.UpdateCurrentSetting(reportData, siNode);
							// The alarm check reads the values UpdateCurrentSetting has just
							// stored, so it must follow it.
							CheckForCurrentAlarm(siNode);
						} else if (siType.Equals("CSiennaAM2POS") && addr_e == siNode.element_addr) {
							m_devMgr.UpdateShadePosition(reportData, siNode);
							// The visible tree and list are refreshed so the new shade position
							// appears at once.
							RefreshTreeView(m_displayTree.SelectedNode);
							RefreshListView(m_displayTree.SelectedNode);
						} else if (siType.Equals("CSiennaPT1000") && addr_e == siNode.element_addr) {
							m_devMgr.UpdatePT1000Temperature(reportData, siNode);
						}
					} else {
						// An addr_e of 0 counts as a match for any element of the group here, as
						// it does in OnReportDimValue.
						m_devMgr.UpdateDimmerSetting(reportData, siNode);
					}
                }
                k = k + 1;
            } while (k < requestVector.Count);
        }
    }

    /// <summary>
    /// This function invokes the procedure which handles 
    /// the response received from the network for a
    /// network command code that requests a current
    /// value report.  This value, obtained
    /// from the report, is used to update the value
    /// in the appropriate device object storage.
    /// </summary>
    /// <param name="reportData">
    /// A nv_update_struct structure that contains
    /// the data returned by the selected node on the network.
    /// </param>
    /// 
    public void OnReportCurrent(nv_update_struct reportData)
    {
        CSiennaDevice siDevice;
        int i;
        ArrayList requestVector;
        string siType;
        byte nvSelLo, nvSelHi, addrE, addrG;
        var domainIndex = CSiennaDeviceMgr.m_activeDomain.id_low;

        addrG = reportData.addr_g;
        addrE = reportData.addr_e;
        nvSelLo = reportData.selector_lo;
        nvSelHi = (byte) (reportData.selector_hi & 0xf);
        requestVector = m_devMgr.GetAllDevices();
        i = 0;
        if (0 < requestVector.Count)
        {
            do
            {
                siDevice = (CSiennaDevice) requestVector[i];
                siType = siDevice.GetType().Name;
                if (addrG == siDevice.group_addr && domainIndex == siDevice.domain_id_low 
                    && nvSelLo == siDevice.nv_selector_lo && nvSelHi == siDevice.nv_selector_hi 
                    && siType.Equals("CSiennaAM1CN") && addrE == siDevice.element_addr)
                {
                    m_devMgr.UpdateCurrentSetting(reportData, siDevice);
                    CheckForCurrentAlarm(siDevice);
                }
                i = i + 1;
            } while (i < requestVector.Count);
        }
    }

    /// <summary>
    /// This function invokes the procedure which handles 
    /// the response received from the network for a
    /// network command code that requests a dimming
    /// value report.  This value, obtained
    /// from the report, is used to update the value
    /// in the appropriate device object storage.
    /// </summary>
    /// <param name="reportData">
    /// A nv_update_struct structure that contains
    /// the data returned by the selected node on the network.
    /// </param>
    /// 
    public void OnReportDimValue(nv_update_struct reportData)
    {
        CSiennaDevice siDevice;
        int i;
        ArrayList requestVector;
        string siType;
        byte nvSelLo, nvSelHi, addrE, addrG;
        var domainIndex = CSiennaDeviceMgr.m_activeDomain.id_low;
        addrG = reportData.addr_g;
        addrE = reportData.addr_e;
        nvSelLo = reportData.selector_lo;
        nvSelHi = (byte) (reportData.selector_hi & 0xf);
        requestVector = m_devMgr.GetAllDevices();
        i = 0;
        if (0 < requestVector.Count)
        {
            do
            {
                siDevice = (CSiennaDevice) requestVector[i];
                siType = siDevice.GetType().Name;
                if (addrG == siDevice.group_addr && domainIndex == siDevice.domain_id_low 
                  && nvSelLo == siDevice.nv_selector_lo && nvSelHi == siDevice.nv_selector_hi)
                {
                    if (siType.Equals("CSiennaAMDN") || siType.Equals("CSiennaAMD10VN") || siType.Equals("CSiennaAMDRU"))
                    {
                        if (addrE == siDevice.element_addr || addrE == 0)
                        {
                            m_devMgr.UpdateDimmerSetting(reportData, siDevice);
                        }
                    }
                }
                i = i + 1;
            } while (i < requestVector.Count);
        }
    }

    /// <summary>
    /// This function invokes the procedure which handles 
    /// the response received from the network for a
    /// network command code that requests a motor position
    /// report value.  This value, obtained
    /// from the report, is used to update the value
    /// in the appropriate device object storage.
    /// </summary>
    /// <param name="reportData">
    /// A nv_update_struct structure that contains
    /// the data returned by the selected node on the network.
    /// </param>
    /// 
    public void OnReportMotorPosition(nv_update_struct reportData)
    {
        CSiennaDevice siDevice;
        int i;
        ArrayList requestVector;
        string siType;
        byte nvSelLo, nvSelHi, addrE, addrG;
        var domainIndex = CSiennaDeviceMgr.m_activeDomain.id_low;

        addrG = reportData.addr_g;
        addrE = reportData.addr_e;
        nvSelLo = reportData.selector_lo;
        nvSelHi = (byte) (reportData.selector_hi & 0xf);
        requestVector = m_devMgr.GetAllDevices();
        i = 0;
        if (0 < requestVector.Count)
        {
            do
            {
                siDevice = (CSiennaDevice) requestVector[i];
                siType = siDevice.GetType().Name;
                if (addrG == siDevice.group_addr && domainIndex == siDevice.domain_id_low 
                  && nvSelLo == siDevice.nv_selector_lo && nvSelHi == siDevice.nv_selector_hi 
                  && siType.Equals("CSiennaAM2POSN") && addrE == siDevice.element_addr)
                {
                    m_devMgr.UpdateShadePosition(reportData, siDevice);
                    RefreshTreeView(m_displayTree.SelectedNode);
                    RefreshListView(m_displayTree.SelectedNode);
                }
                i = i + 1;
            } while (i < requestVector.Count);
        }
    }

    /// <summary>
    /// This function invokes the procedure which handles 
    /// the response received from the network for a
    /// network command code that requests a motor position
    /// blocked report value.  This value, obtained
    /// from the report, is used to update the value
    /// in the appropriate device object storage.
    /// </summary>
    /// <param name="reportData">
    /// A nv_update_struct structure that contains
    /// the data returned by the selected node on the network.
    /// </param>
    /// 
    public void OnReportMotorPositionBlkd(nv_update_struct reportData)
    {
        CSiennaDevice siDevice;
        int i;
        ArrayList requestVector;
        string siType;
        byte nvSelLo, nvSelHi, addrE, addrG;
        var domainIndex = CSiennaDeviceMgr.m_activeDomain.id_low;

        addrG = reportData.addr_g;
        addrE = reportData.addr_e;
        nvSelLo = reportData.selector_lo;
        nvSelHi = (byte) (reportData.selector_hi & 0xf);
        requestVector = m_devMgr.GetAllDevices();
        i = 0;
        if (0 < requestVector.Count)
        {
            do
            {
                siDevice = (CSiennaDevice) requestVector[i];
                siType = siDevice.GetType().Name;
                if (addrG == siDevice.group_addr && domainIndex == siDevice.domain_id_low 
                  && nvSelLo == siDevice.nv_selector_lo && nvSelHi == siDevice.nv_selector_hi 
                  && siType.Equals("CSiennaAM2POSN") && addrE == siDevice.element_addr)
                {
                    m_devMgr.UpdateShadePositionBlkd(reportData, siDevice);
                }
                i = i + 1;
            } while (i < requestVector.Count);
        }
    }

    /// <summary>
    /// This function handles a motor angle report.
    /// It currently does nothing.
    /// </summary>
    /// <param name="reportData">
    /// A nv_update_struct structure that contains
    /// the data returned by the selected node on the network.
    /// </param>
    /// 
    public void OnReportMotorAngle(nv_update_struct reportData)
    {
	    // blank intentionally
    }

    /// <summary>
    /// This function invokes the updating methods that
    /// operate on the main window to display the current
    /// temperature in the device status panel and in the
    /// display tree view when a network request, defined by
    /// the command code, prompted the device to report its
    /// actual temperature reading.
    /// </summary>
    /// <param name="reportData">
    /// A nv_update_struct structure that contains
    /// the data returned by the selected node on the network.
    /// </param>
    /// 
    public void OnReportActualTemperature(nv_update_struct reportData)
    {
        CSiennaDevice siDevice;
        int i;
        ArrayList requestVector;
        string siType;
        byte nvSelLo, nvSelHi, addrE, addrG;
        var domainIndex = CSiennaDeviceMgr.m_activeDomain.id_low;

        addrG = reportData.addr_g;
        addrE = reportData.addr_e;
        nvSelLo = reportData.selector_lo;
        nvSelHi = (byte) (reportData.selector_hi & 0xf);
        requestVector = m_devMgr.GetAllDevices();
        i = 0;
        if (0 < requestVector.Count)
        {
            do
            {
                siDevice = (CSiennaDevice) requestVector[i];
                siType = siDevice.GetType().Name;
                if (addrG == siDevice.group_addr && domainIndex == siDevice.domain_id_low 
                  && nvSelLo == siDevice.nv_selector_lo && nvSelHi == siDevice.nv_selector_hi 
                  && siType.Equals("CSiennaSMTMPN") && addrE == siDevice.element_addr)
                {
                    m_devMgr.UpdateActualTemperature(reportData, siDevice);
                }
                i = i + 1;
            } while (i < requestVector.Count);
        }
    }

    /// <summary>
    /// This function invokes the updating methods that
    /// operate on the main window to display the temperature
    /// setting in the device status panel and in the
    /// display tree view when a network request, defined by
    /// the command code, prompted the device to report its
    /// temperature setting.
    /// </summary>
    /// <param name="reportData">
    /// A nv_update_struct structure that contains
    /// the data returned by the selected node on the network.
    /// </param>
    /// 
    public void OnReportSetTemperature(nv_update_struct reportData)
    {
        CSiennaDevice siDevice;
        int i;
        ArrayList requestVector;
        string siType;
        byte nvSelLo, nvSelHi, addrE, addrG;
        var domainIndex = CSiennaDeviceMgr.m_activeDomain.id_low;

        addrG = reportData.addr_g;
        addrE = reportData.addr_e;
        nvSelLo = reportData.selector_lo;
        nvSelHi = (byte) (reportData.selector_hi & 0xf);
        requestVector = m_devMgr.GetAllDevices();
        i = 0;
        if (0 < requestVector.Count)
        {
            do
            {
                siDevice = (CSiennaDevice) requestVector[i];
                siType = siDevice.GetType().Name;
                if (addrG == siDevice.group_addr && domainIndex == siDevice.domain_id_low 
                    && nvSelLo == siDevice.nv_selector_lo && nvSelHi == siDevice.nv_selector_hi 
                    && siType.Equals("CSiennaSMTMPN") && addrE == siDevice.element_addr)
                {
                    m_devMgr.UpdateSetTemperature(reportData, siDevice);
                }
                i = i + 1;
            } while (i < requestVector.Count);
        }
    }

    /// <summary>
    /// This function invokes the updating methods that
    /// operate on the main window to display the blocked
    /// temperature setting when a network request, defined by
    /// the command code, prompted the device to report it.
    /// </summary>
    /// <param name="reportData">
    /// A nv_update_struct structure that contains
    /// the data returned by the selected node on the network.
    /// </param>
    /// 
    public void OnReportSetTemperatureBlkd(nv_update_struct reportData)
    {
        CSiennaDevice siDevice;
        int i;
        ArrayList requestVector;
        string siType;
        byte nvSelLo, nvSelHi, addrE, addrG;
        var domainIndex = CSiennaDeviceMgr.m_activeDomain.id_low;

        addrG = reportData.addr_g;
        addrE = reportData.addr_e;
        nvSelLo = reportData.selector_lo;
        nvSelHi = (byte) (reportData.selector_hi & 0xf);
        requestVector = m_devMgr.GetAllDevices();
        i = 0;
        if (0 < requestVector.Count)
        {
            do
            {
                siDevice = (CSiennaDevice) requestVector[i];
                siType = siDevice.GetType().Name;
                if (addrG == siDevice.group_addr && domainIndex == siDevice.domain_id_low 
                   && nvSelLo == siDevice.nv_selector_lo && nvSelHi == siDevice.nv_selector_hi 
                   && siType.Equals("CSiennaSMTMPN") && addrE == siDevice.element_addr)
                {
                    m_devMgr.UpdateSetTemperatureBlkd(reportData, siDevice);
                }
                i = i + 1;
            } while (i < requestVector.Count);
        }
    }

    /// <summary>
    /// This function gathers the nodes that have been expanded in the visible
    /// device tree.  It puts the strings which represent the path names of
    /// the nodes into the array supplied by the caller.  These path names
    /// are stored and used to regenerate the state of device tree.
    /// IMPORTANT: The caller should initialize the StartIndex argument of this
    /// function to 0 before using this function for its intended purpose.
    /// </summary>
    /// <param name="Node">
    /// A TreeNode object which is searched for expanded nodes within its
    /// structure.
    /// </param>
    /// <param name="ExpandedNodes">
    /// A reference to the array of path names for expanded nodes.  The array
    /// is expected to be copied to a location external to this method.
    /// </param>
    /// <param name="StartIndex">
    /// The position in the ExpandedNodes list where path names are stored.  This
    /// should be initialized to 0 before using this function.
    /// </param>
    /// <returns>
    /// The index of the last array value that holds a path name of an expanded node
    /// in the device tree control.
    /// </returns>
    /// 
    private int MyRefresh_GetExpanded(TreeNode Node, string[] ExpandedNodes, int StartIndex)
    {
        if (StartIndex < ExpandedNodes.Length)
        {
            if (Node.IsExpanded)
            {
                // Paths are collected in pre-order, and only the children of expanded nodes are
                // visited. The return value is the next free slot. For an expanded root with
                // expanded child A and collapsed child C, the array holds [root, root\A] and 2 is
                // returned.
                ExpandedNodes[StartIndex] = Node.FullPath;
                StartIndex = StartIndex + 1;
                var childIndex = 0;
                if (0 < Node.Nodes.Count)
                {
                    do
                    {
                        StartIndex = MyRefresh_GetExpanded(Node.Nodes[childIndex], ExpandedNodes, StartIndex);
                        childIndex = childIndex + 1;
                    } while (childIndex < Node.Nodes.Count);
                }
            }
            return StartIndex;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// This function parses the data that was obtained from
    /// <see cref="MyRefresh_GetExpanded"/> and searches for the Node
    /// that was passed to it, so that the Node can be expanded when
    /// the device tree refreshes its display.
    /// </summary>
    /// <param name="Node">
    /// A TreeNode object for which the state prior to the calling function
    /// loading node information from the system data is obtained.  If this
    /// Node was expanded prior to instantiation of the caller then this
    /// Node will be expanded after the device tree is refreshed.
    /// </param>
    /// <param name="ExpandedNodes">
    /// A reference to the array of path names of the expanded nodes.
    /// </param>
    /// 
    private void MyRefresh_Expand(TreeNode Node, string[] ExpandedNodes)
    {
        // The search runs from the last stored path back to the first. Paths are compared by
        // FullPath, so a node whose text changed during the refresh is not found again.
        var pathIndex = ExpandedNodes.Length - 1;
        if (pathIndex >= 0)
        {
            do
            {
                if (string.Compare(ExpandedNodes[pathIndex], Node.FullPath) == 0)
                {
                    // Children are loaded before Expand so real nodes replace the placeholder.
                    // Descendants are visited only when their parent matched, so anything below a
                    // collapsed node stays collapsed.
                    AddChildNodes(Node);
                    Node.Expand();
                    var childIndex = 0;
                    if (0 < Node.Nodes.Count)
                    {
                        do
                        {
                            MyRefresh_Expand(Node.Nodes[childIndex], ExpandedNodes);
                            childIndex = childIndex + 1;
                        } while (childIndex < Node.Nodes.Count);
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
                pathIndex = pathIndex - 1;
            } while (pathIndex >= 0);
        }
    }

    /// <summary>
    /// This function creates a collection of objects with
    /// data from the device database of the sienna application.
    /// </summary>
    /// <param name="iconList">
    /// A ListView object that contains the collection of
    /// list view items which represent the sienna devices
    /// that have not been added to the blueprint layout yet.
    /// </param>
    /// <returns>
    /// A Hashtable that contains the unique labels that
    /// describe the group addresses of all the devices
    /// in the iconList argument.
    /// </returns>
    /// 
    private Hashtable CreateGroupsTable(ListView iconList)
    {
        IEnumerator itemEnumerator;
        var table = new Hashtable();
        itemEnumerator = iconList.Items.GetEnumerator();
        if (itemEnumerator.MoveNext())
        {
            do
            {
                var groupLabel = ((ListViewItem) itemEnumerator.Current).SubItems[1].Text;
                if (!table.Contains(groupLabel))
                {
                    table.Add(groupLabel, new ListViewGroup(groupLabel, HorizontalAlignment.Left));
                }
            } while (itemEnumerator.MoveNext());
        }
        return table;
    }

    /// <summary>
    /// This function returns a string that contains
    /// the canonical name of the root device node for the
    /// view of the device in the blueprint.  It is the recursive
    /// definition of the names of parent nodes with respect to
    /// a device node, whose names are also defined recursively within
    /// the device display window.
    /// </summary>
    /// <param name="domainId">
    /// Opaque structure that finds a domain within the set of
    /// system domains maintained by the sienna application.
    /// </param>
    /// <param name="groupAddr">
    /// Array index that finds a group node within the domain node in the
    /// device display window.
    /// </param>
    /// <param name="elementAddr">
    /// Array index that finds a device set node within the group node in the
    /// device display window.
    /// </param>
    /// 
    private string GetListViewItemGroup(sienna_domain domainId,
		 int groupAddr, int elementAddr) {
        string listViewItemText;
        listViewItemText = null;
        int i;
        IEnumerator deviceSetEnumerator;
        TreeNode groupNode;
        IEnumerator domainEnumerator;
        TreeNode domainNode;
        CSiennaNode domainTag;
        IEnumerator groupEnumerator;
        TreeNode deviceSetNode;
        CSiennaNode groupTag;
        CSiennaNode deviceSetTag;
        // The tree must already hold a root node. Nodes[0] is read before the count is tested.
        var rootNode = m_displayTree.Nodes[0];
        i = 0;
        if (0 < m_displayTree.Nodes.Count)
        {
            do
            {
                // The whole tree is loaded first, so groups and device sets still behind "<dummy>"
                // placeholders can be found.
                this.AddNodesRecursive(m_displayTree.Nodes[i].Nodes);
                i = i + 1;
            } while (i < m_displayTree.Nodes.Count);
        }

        domainEnumerator = rootNode.Nodes.GetEnumerator();
        if (domainEnumerator.MoveNext())
        {
            do
            {
                domainNode = (TreeNode) domainEnumerator.Current;
                domainTag = (CSiennaNode) domainNode.Tag;
                if (domainTag.domain_id_low == domainId.id_low && 
	                domainTag.nv_selector_hi == domainId.id_high && 
	                domainTag.nv_selector_lo == domainId.id_random) {
					listViewItemText = domainNode.Text;
					groupEnumerator = domainNode.Nodes.GetEnumerator();
					if (groupEnumerator.MoveNext()) {
						do {
							groupNode = (TreeNode) groupEnumerator.Current;
							groupTag = (CSiennaNode) groupNode.Tag;
							if (groupAddr == groupTag.group_addr) {
								// The result has the form domain + ":  " + group + ": " + device
								// set. A set labelled with the device-set prefix and 5 becomes "
								// 5", giving "D:  G:  5". The master-devices label becomes "0". If
								// no domain matches, null is returned.
								listViewItemText = listViewItemText + ":  " + groupNode.Text;
								deviceSetEnumerator = groupNode.Nodes.GetEnumerator();
								if (deviceSetEnumerator.MoveNext()) {
									do {
										deviceSetNode = (TreeNode) deviceSetEnumerator.Current;
										// Every device set child of a matching group is cast to
										// CSiennaNode, so each must carry one.
										deviceSetTag = (CSiennaNode) deviceSetNode.Tag;
										if (elementAddr == deviceSetTag.element_addr) {
											var deviceSetText = deviceSetNode.Text;
											if (deviceSetText.Contains(ResourceHelper.GetString("c_deviceset_str"))) {
												deviceSetText = deviceSetText.Replace(ResourceHelper.GetString("c_deviceset_str"), " ");
											}
											if (0 <= deviceSetText.IndexOf(ResourceHelper.GetString("c_masterdevices_str"))) {
												deviceSetText = deviceSetText.Replace(ResourceHelper.GetString("c_masterdevices_str"), "0");
											}
											listViewItemText = listViewItemText + ": " + deviceSetText;
										}
									} while (deviceSetEnumerator.MoveNext());
								}
							}
						} while (groupEnumerator.MoveNext());
					}
				}
            } while (domainEnumerator.MoveNext());
        }
        return listViewItemText;
    }

    /// <summary>
    /// This function scans through the array of tree nodes, saves
    /// to an external space the first node whose criteria match a
    /// selected node for which the user wants to monitor a sensor.
    /// </summary>
    /// <param name="nodeTag">
    /// The tag of the node saved from the tree view
    /// control which defines the node currently selected.
    /// </param>
    /// <param name="tnc">
    /// An array of nodes that form the basis of the tree view
    /// control.
    /// </param>
    /// 
    private void SetMonitorNode(CSiennaDevice nodeTag, TreeNodeCollection tnc)
    {
        TreeNode node;
        int i = 0;
        if (0 < tnc.Count)
        {
            do
            {
                node = tnc[i];
                if (node.Nodes.Count > 0)
                {
                    SetMonitorNode(nodeTag, node.Nodes);
                }
                else
                {
                    var tag = node.Tag;
                    // Only leaves tagged with a CSiennaAM2LC are candidates. A later match
                    // overwrites an earlier one, so the last node found in tree order is kept.
                    if (tag.GetType().Name.Equals("CSiennaAM2LC") && nodeTag.Equals(tag))
                    {
                        m_monitorNode = node;
                    }
                }
                i = i + 1;
            } while (i < tnc.Count);
        }
    }

    /// <summary>
    /// This function scans through the array of tree nodes, saves
    /// to an external space the first node whose criteria match a
    /// selected node to service which the user wants to add a device.
    /// </summary>
    /// <param name="neuronID">
    /// The Neuron id of the node saved from the tree view
    /// control which defines the node currently selected.
    /// </param>
    /// <param name="tnc">
    /// An array of nodes that form the basis of the tree view
    /// control.
    /// </param>
    /// 
    private void SetSenderNode(nid_struct neuronID, TreeNodeCollection tnc)
    {
        TreeNode node;
        int i = 0;
        if (0 < tnc.Count)
        {
            do
            {
                node = tnc[i];
                if (node.Nodes.Count > 0)
                {
                    SetSenderNode(neuronID, node.Nodes);
                }
                else
                {
                    string sBase;
                    Type sType;
                    var tag = node.Tag;
                    sType = tag.GetType();
                    nid_struct nid;
                    nid_structs deviceNid;
                    string typeName = sType.Name;
                    sBase = sType.BaseType.Name;
                    // Only leaves are tested, and only tags whose base class is one of the three
                    // device bases or whose exact type is CLonDevice.
                    if (sBase.Equals("CSiennaActuator") || sBase.Equals("CSiennaSensor") || 
                        sBase.Equals("CSiennaGateway") || typeName.Equals("CLonDevice"))
                    {
                        deviceNid = ((CLonDevice) tag).nid;
                        nid = ConvertNid(deviceNid);
                        // The first matching leaf wins; later matches are ignored while
                        // m_senderNode is set.
                        if (neuronID.Equals(nid) && m_senderNode == null)
                        {
                            m_senderNode = node;
                        }
                    }
                }
                i = i + 1;
            } while (i < tnc.Count);
        }
    }

    /// <summary>
    /// This function returns a converted nid value used in
    /// comparison operations.
    /// </summary>
    /// <param name="nid">
    /// Node identifier to be converted.
    /// </param>
    /// <returns>
    /// The converted node identifier.
    /// </returns>
    /// 
    private nid_structs ConvertNid(nid_struct nid)
    {
        nid_structs converted;
        converted = default;
        // nid_struct and nid_structs are separate types with the same six bytes. A value has to be
        // converted before Equals can match it against the other type.
        converted.nid_bit0 = nid.nid_bit0;
        converted.nid_bit1 = nid.nid_bit1;
        converted.nid_bit2 = nid.nid_bit2;
        converted.nid_bit3 = nid.nid_bit3;
        converted.nid_bit4 = nid.nid_bit4;
        converted.nid_bit5 = nid.nid_bit5;
        return converted;
    }

    /// <summary>
    /// This function converts a node identifier to
    /// a nid_struct structure
    /// </summary>
    /// <param name="nid">
    /// Node identifier to be converted.
    /// </param>
    /// <returns>
    /// The converted node identifier.
    /// </returns>
    /// 
    private nid_struct ConvertNid(nid_structs nid)
    {
        nid_struct converted;
        converted = default;
        converted.nid_bit0 = nid.nid_bit0;
        converted.nid_bit1 = nid.nid_bit1;
        converted.nid_bit2 = nid.nid_bit2;
        converted.nid_bit3 = nid.nid_bit3;
        converted.nid_bit4 = nid.nid_bit4;
        converted.nid_bit5 = nid.nid_bit5;
        return converted;
    }

    /// <summary>
    /// This function pops up a message box when the current level falls below
    /// the designated alarm threshold set for an actuator that is switched on.
    /// </summary>
    /// <param name="selectedDevice">
    /// A CSiennaDevice object that defines a device whose current level
    /// is being monitored.
    /// </param>
    /// 
    private void CheckForCurrentAlarm(CSiennaDevice selectedDevice)
    {
        CSiennaAM1CN device2;
        CSiennaAM1C device;
        byte state;
        string castString4;
        var tagType = selectedDevice.GetType().Name;
        string[] strArrayAString1;
        if (tagType.Equals("CSiennaAM1C"))
        {
            device = (CSiennaAM1C) selectedDevice;
            var current = device.current;
            var threshold = device.threshold;
            state = device.device_state;
            var am1OnState = SiennaDeviceUtils.GetActuatorStateValue("AM1_ON");
            var am1UpState = SiennaDeviceUtils.GetActuatorStateValue("AM1_UP");
            // An alarm is raised only when the current is below the threshold and the actuator is
            // in the AM1_ON or AM1_UP state. An actuator that is switched off never alarms.
            if (current < threshold && (state == am1OnState || state == am1UpState))
            {
                var tempText = AppUtils.GetGroupAddr(device.group_addr);
                castString4 = System.Convert.ToString(device.element_addr);
                // The message names the group through AppUtils.GetGroupAddr and the element by its
                // number.
                strArrayAString1 = new[] {"Leuchte ", tempText, ", ", castString4, ":\r\n", ResourceHelper.GetString("error_current_alarm")};
                MessageBox.Show(string.Concat(strArrayAString1), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        else if (tagType.Equals("CSiennaAM1CN"))
        {
            device2 = (CSiennaAM1CN) selectedDevice;
            var current = device2.current;
            var threshold = device2.threshold;
            state = device2.device_state;
            var am1OnState = SiennaDeviceUtils.GetActuatorStateValue("AM1_ON");
            var am1UpState = SiennaDeviceUtils.GetActuatorStateValue("AM1_UP");
            if (current < threshold)
            {
                if (state == am1OnState || state == am1UpState)
                {
                    var tempText = AppUtils.GetGroupAddr(device2.group_addr);
                    castString4 = System.Convert.ToString(device2.element_addr);
                    strArrayAString1 = new[] 
                          {"Leuchte ", tempText, ", ", castString4, ":\r\n", ResourceHelper.GetString("error_current_alarm")};
                    MessageBox.Show(string.Concat(strArrayAString1), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
    }
}
