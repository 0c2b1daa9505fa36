/*
 * Modal properties dialog for one device: a picture, an editable name, and eleven text rows for
 * type, state, an optional extra property, ids, and software and hardware numbers. Every text
 * property is a direct pass-through to one control, so setting a row replaces its whole caption.
 * Only the name box can be edited; the rows are plain labels that the caller fills before showing
 * the form. For gateways, a caller can show a button that opens the separate channel table dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sienna
{
    // module properties; the caller reads each caption and writes back "caption value"
    public class Devicedetails : Form
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonChannels;
        private PictureBox pictureBoxDevice;
        private TextBox textBoxLabel;
        private Label labelType;
        private Label labelState;
        private Label labelNonStdProperty;
        private Label labelNeuronId;
        private Label labelDomainId;
        private Label labelGroupId;
        private Label labelElementId;
        private Label labelSWType;
        private Label labelSWVers;
        private Label labelHWVers;
        private Label labelHWType;
        private System.ComponentModel.Container components;

        public Devicedetails()
        {
            // InitializeComponent runs first because it creates the labels; the resource captions
            // set here stay visible only until a caller overwrites a row through its property.
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("c_device_properties");
            labelType.Text = ResourceHelper.GetString("txt_dev_type");
            labelState.Text = ResourceHelper.GetString("txt_dev_state");
            labelNeuronId.Text = ResourceHelper.GetString("txt_dev_neuron_id");
            labelDomainId.Text = ResourceHelper.GetString("txt_dev_domain_id");
            labelGroupId.Text = ResourceHelper.GetString("txt_dev_group_id");
            labelElementId.Text = ResourceHelper.GetString("txt_dev_element_id");
            labelSWType.Text = ResourceHelper.GetString("txt_dev_sw_type");
            labelSWVers.Text = ResourceHelper.GetString("txt_dev_sw_version");
            labelHWVers.Text = ResourceHelper.GetString("txt_dev_hw_version");
            labelHWType.Text = ResourceHelper.GetString("txt_dev_hw_type");
            buttonChannels.Text = ResourceHelper.GetString("txt_RF_channels_caption");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
        }

        public Image Picture
        {
            set
            {
                pictureBoxDevice.Image = value;
            }
        }

        /// <summary>
        /// The only field the user can change. The text box holds at most 64 characters, and
        /// LabelEdit set to false makes it read-only.
        /// </summary>
        public string Label
        {
            get
            {
                return textBoxLabel.Text;
            }
            set
            {
                textBoxLabel.Text = value;
            }
        }

        public bool LabelEdit
        {
            set
            {
                // Write-only; the value is inverted because the text box exposes ReadOnly rather
                // than an editable flag.
                textBoxLabel.ReadOnly = !value;
            }
        }

        public string Type
        {
            get
            {
                return labelType.Text;
            }
            set
            {
                labelType.Text = value;
            }
        }

        public string State
        {
            get
            {
                return labelState.Text;
            }
            set
            {
                labelState.Text = value;
            }
        }

        // gateways: button for the channel table (ChannelData)
        public bool DisplayChannelVis
        {
            set
            {
                // buttonChannels starts hidden, so it only appears when a caller sets this to
                // true.
                buttonChannels.Visible = value;
            }
        }

        public bool NonStdPropertyVis
        {
            set
            {
                // This row's caption starts empty and gets no resource text in the constructor, so
                // it shows nothing until NonStdProperty is set.
                labelNonStdProperty.Visible = value;
            }
        }

        public string NonStdProperty
        {
            set
            {
                labelNonStdProperty.Text = value;
            }
        }

        public string NeuronId
        {
            get
            {
                return labelNeuronId.Text;
            }
            set
            {
                labelNeuronId.Text = value;
            }
        }

        public string DomainId
        {
            get
            {
                return labelDomainId.Text;
            }
            set
            {
                labelDomainId.Text = value;
            }
        }

        public string GroupId
        {
            get
            {
                return labelGroupId.Text;
            }
            set
            {
                labelGroupId.Text = value;
            }
        }

        public string ElementId
        {
            get
            {
                return labelElementId.Text;
            }
            set
            {
                labelElementId.Text = value;
            }
        }

        public string SWTypeNum
        {
            get
            {
                return labelSWType.Text;
            }
            set
            {
                labelSWType.Text = value;
            }
        }

        public string SWVersNum
        {
            get
            {
                return labelSWVers.Text;
            }
            set
            {
                labelSWVers.Text = value;
            }
        }

        public string HWVersNum
        {
            get
            {
                return labelHWVers.Text;
            }
            set
            {
                labelHWVers.Text = value;
            }
        }

        public string HWTypeNum
        {
            get
            {
                return labelHWType.Text;
            }
            set
            {
                labelHWType.Text = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the eleven labels in one loop at y = 65 + 24·i, so the first row is at 65 and the
        /// last (i = 10) at 305, above the channel button at 340. The rows and texts arrays must
        /// keep the same length and order, since texts[i] becomes the starting caption of rows[i].
        /// OK and Cancel are the accept and cancel buttons, so Enter confirms and Esc cancels.
        /// </summary>
        private void InitializeComponent()
        {
            buttonOK = new Button();
            buttonCancel = new Button();
            buttonChannels = new Button();
            pictureBoxDevice = new PictureBox();
            textBoxLabel = new TextBox();
            labelType = new Label();
            labelState = new Label();
            labelNonStdProperty = new Label();
            labelNeuronId = new Label();
            labelDomainId = new Label();
            labelGroupId = new Label();
            labelElementId = new Label();
            labelSWType = new Label();
            labelSWVers = new Label();
            labelHWVers = new Label();
            labelHWType = new Label();
            ((ISupportInitialize) (pictureBoxDevice)).BeginInit();
            SuspendLayout();
            pictureBoxDevice.Location = new Point(17, 15);
            pictureBoxDevice.Name = "pictureBoxDevice";
            pictureBoxDevice.Size = new Size(32, 32);
            pictureBoxDevice.TabStop = false;
            textBoxLabel.Location = new Point(65, 20);
            textBoxLabel.MaxLength = 64;
            textBoxLabel.Name = "textBoxLabel";
            textBoxLabel.Size = new Size(300, 21);
            textBoxLabel.TabIndex = 0;
            Label[] rows = { labelType, labelState, labelNonStdProperty, labelNeuronId, labelDomainId, labelGroupId,
                             labelElementId, labelSWType, labelSWVers, labelHWVers, labelHWType };
            string[] texts = { "Typ:", "Status:", "", "Neuron-ID:", "Domain-ID:", "Gruppe:",
                               "Untergruppe:", "SW-Typ:", "SW-Version:", "HW-Version:", "HW-Typ:" };
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].AutoSize = true;
                rows[i].BackColor = Color.Transparent;
                rows[i].Location = new Point(17, 65 + 24 * i);
                rows[i].Text = texts[i];
                Controls.Add(rows[i]);
            }
            buttonChannels.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonChannels.Location = new Point(17, 340);
            buttonChannels.Name = "buttonChannels";
            buttonChannels.Size = new Size(150, 27);
            buttonChannels.TabIndex = 1;
            buttonChannels.Text = "Kanäle";
            buttonChannels.UseVisualStyleBackColor = true;
            buttonChannels.Visible = false;
            buttonChannels.Click += new System.EventHandler(this.buttonChannels_Click);
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonOK.Location = new Point(17, 385);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(87, 27);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonCancel.Location = new Point(278, 385);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(87, 27);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(382, 430);
            Controls.Add(textBoxLabel);
            Controls.Add(pictureBoxDevice);
            Controls.Add(buttonChannels);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Devicedetails";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Eigenschaften";
            ((ISupportInitialize) (pictureBoxDevice)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        // ChannelData.m_channels / m_max_gateway_channels are filled by the caller
        private void buttonChannels_Click(object sender, EventArgs e)
        {
            // Nothing is passed to the channel dialog here; it is shown modally and its result is
            // not used.
            ChannelData channelDlg = new ChannelData();
            channelDlg.ShowDialog();
        }
    }
}
