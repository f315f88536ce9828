using System;
namespace Awesomium.Windows.Forms
{
    internal partial class PromptForm : global::System.Windows.Forms.Form
    {
        private global::Awesomium.Core.JavascriptDialogEventArgs dialogArgs;
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private global::System.Windows.Forms.Button okButton;
        private global::System.Windows.Forms.Button cancelButton;
        private global::System.Windows.Forms.TextBox promptBox;
        private global::System.Windows.Forms.Label reportLabel;

        private void okButton_Click(object sender, global::System.EventArgs e)
        {
            DialogResult = global::System.Windows.Forms.DialogResult.OK;
            dialogArgs.Prompt = promptBox.Text;
            Close();
        }

        private void PromptForm_Shown(object sender, global::System.EventArgs e)
        {
            promptBox.Focus();
            promptBox.SelectAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel2 = new global::System.Windows.Forms.TableLayoutPanel();
            okButton = new global::System.Windows.Forms.Button();
            cancelButton = new global::System.Windows.Forms.Button();
            reportLabel = new global::System.Windows.Forms.Label();
            promptBox = new global::System.Windows.Forms.TextBox();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            SuspendLayout();
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 70F));
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 1, 2);
            tableLayoutPanel1.Controls.Add(reportLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(promptBox, 0, 1);
            tableLayoutPanel1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new global::System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 40F));
            tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 30F));
            tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 30F));
            tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new global::System.Drawing.Size(394, 172);
            tableLayoutPanel1.TabIndex = 0;
            tableLayoutPanel2.ColumnCount = 3;
            tableLayoutPanel2.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 33.33333F));
            tableLayoutPanel2.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 33.33333F));
            tableLayoutPanel2.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 33.33333F));
            tableLayoutPanel2.Controls.Add(okButton, 1, 0);
            tableLayoutPanel2.Controls.Add(cancelButton, 2, 0);
            tableLayoutPanel2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new global::System.Drawing.Point(118, 119);
            tableLayoutPanel2.Margin = new global::System.Windows.Forms.Padding(0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new global::System.Drawing.Size(276, 53);
            tableLayoutPanel2.TabIndex = 0;
            okButton.Anchor = global::System.Windows.Forms.AnchorStyles.None;
            okButton.Location = new global::System.Drawing.Point(100, 15);
            okButton.Name = "okButton";
            okButton.Size = new global::System.Drawing.Size(75, 23);
            okButton.TabIndex = 0;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new global::System.EventHandler(okButton_Click);
            cancelButton.Anchor = global::System.Windows.Forms.AnchorStyles.None;
            cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new global::System.Drawing.Point(192, 15);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new global::System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            reportLabel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
            reportLabel.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(reportLabel, 2);
            reportLabel.Location = new global::System.Drawing.Point(5, 26);
            reportLabel.Margin = new global::System.Windows.Forms.Padding(5, 3, 5, 3);
            reportLabel.Name = "reportLabel";
            reportLabel.Size = new global::System.Drawing.Size(384, 15);
            reportLabel.TabIndex = 2;
            promptBox.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
            tableLayoutPanel1.SetColumnSpan(promptBox, 2);
            promptBox.Location = new global::System.Drawing.Point(5, 82);
            promptBox.Margin = new global::System.Windows.Forms.Padding(5, 3, 5, 3);
            promptBox.Name = "promptBox";
            promptBox.Size = new global::System.Drawing.Size(384, 23);
            promptBox.TabIndex = 4;
            AcceptButton = okButton;
            AutoScaleDimensions = new global::System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new global::System.Drawing.Size(394, 172);
            ControlBox = false;
            Controls.Add(tableLayoutPanel1);
            Font = new global::System.Drawing.Font("Segoe UI", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "PromptForm";
            ShowInTaskbar = false;
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            Shown += new global::System.EventHandler(PromptForm_Shown);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
