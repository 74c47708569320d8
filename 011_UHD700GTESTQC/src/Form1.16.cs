/*
 * Sets supply levels and output switches on the tester and runs a write-then-read DMA pattern
 * check, all through 12-byte command frames passed to USB_Transfer. In each frame byte 0 selects
 * the operation and byte 1 carries the main parameter. The level setters turn a float into a byte
 * code and store a range selection in the shared VCC_se or VHH_se field. They pass that selection
 * to VCC_set or VHH_set before sending the code. The switch routines send a select frame (opcode
 * 7) and send the on/off frame only if the select passes. The DMA write handler fills device
 * memory with a counting pattern, and the read handler checks 64 KiB it reads back against that
 * same pattern.
 */
using System;
using System.Windows.Forms;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Turns a requested VCP1 level into a byte code and sends it with opcode 8. For the
        /// ALL200G circuit a range-dependent offset is added before scaling, and for ALL300G the
        /// scaled code gets one extra count. Any other Circuit value gets neither. A failed send is
        /// reported through ShowMsg on page 0 and through Msg.Text otherwise, and nothing is
        /// returned.
        /// </summary>
        void VCP1Set_SR(int device, float Value, byte Circuit)
        {
            int pass;
            byte[] cmd = new byte[12];
            byte[] inBuf = new byte[12];
            float FV;
            float LBM;
            ushort DAC;

            int dev = device;

            // LBM is the full scale for this output. One code step is LBM/256 = 0.029296875, so
            // the code is FV divided by that step.
            LBM = 7.5f;
            DAC = 0;
            FV = Value;

            // The offset band is chosen from the unadjusted request: below 2 adds 0.75, [2,3) adds
            // 0.79, [3,4) adds 0.812, and 4 or more adds 0.82. Example: a request of 3.3 becomes
            // FV 4.112.
            if (Circuit == ALL200G)
            {
                if (FV < 2)
                    FV += 0.75f;
                else if (FV >= 2 && FV < 3)
                    FV += 0.79f;
                else if (FV >= 3 && FV < 4)
                    FV += 0.812f;
                else
                    FV += 0.82f;
            }

            // The cast truncates toward zero. Continuing the example, 4.112 / 0.029296875 =
            // 140.36, which gives 140; without the ALL200G offset, 3.3 would give 112.
            DAC = (ushort)((FV / (LBM / 256.0f)));

            // ALL300G takes the truncated code plus one, so 3.3 gives 113 on that circuit. ALL200G
            // relies on its offset instead and gets no increment.
            if (Circuit == ALL300G)
                DAC += 1;

            // Caps the code at the Fail constant. Only the low byte of DAC goes into byte 1 of the
            // frame below, so this cap bounds what that byte carries.
            if (DAC > Fail)
                DAC = Fail;

            // The selection uses FV after any offset. For ALL200G a request of 4.3 becomes 5.12
            // and selects 0, while the same request on another circuit stays 4.3 and selects 1. A
            // value of exactly 5 selects 1.
            if (FV > 5)
                VCC_se = 0;
            else
                VCC_se = 1;

            // VCC_set is called before the code frame is sent, with the value just stored in the
            // shared VCC_se field.
            VCC_set(dev, VCC_se);

            // This runs after the ALL300G increment and the cap, so a zero FV still sends code 0
            // rather than 1.
            if (FV == 0)
                DAC = 0;

            // Frame: byte 0 is opcode 8, byte 1 is the code, byte 6 is 0xfe, and the rest are
            // zero. The bytes are assigned out of index order, but all 12 are written.
            cmd[0x0] = 8;
            cmd[0x1] = (byte)DAC;
            cmd[0x2] = (byte)0;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x6] = 0xfe;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x7] = 0x00;

            // Only the pass/fail status is used; the reply in inBuf is not read.
            pass = USB_Transfer(dev, cmd, ref inBuf);

            // On page 0 the message goes to ShowMsg with the device number and false. On any other
            // page it is written to the Msg label instead.
            if (pass != Pass)
            {
                if (page == 0)
                    ShowMsg(dev, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
        }

        /// <summary>
        /// Same conversion as the VCP1 setter, but with no circuit argument and no offset table,
        /// and the truncated code always gets one extra count. Example: 3.3 / 0.029296875 = 112.64,
        /// truncated to 112, plus one gives 113. The frame uses opcode 13 instead of 8.
        /// </summary>
        void VCP2Set_SR(int device, float Value)
        {
            int pass;
            byte[] cmd = new byte[12];
            byte[] inBuf = new byte[12];
            float FV;
            float LBM;
            ushort DAC;

            int dev = device;



            LBM = 7.5f;
            DAC = 0;
            FV = Value;


            DAC = (ushort)((FV / (LBM / 256.0f)));
            // The +1 is unconditional here. A zero request still ends at code 0 because the FV ==
            // 0 check further down runs afterwards.
            DAC += 1;

            if (DAC > Fail)
                DAC = Fail;

            // The threshold uses the raw request: anything above 5 selects 0, and 5 itself selects
            // 1. It writes the same VCC_se field the VCP1 setter uses, so the field holds
            // whichever setter ran last.
            if (FV > 5)
                VCC_se = 0;
            else
                VCC_se = 1;

            VCC_set(dev, VCC_se);

            if (FV == 0)
                DAC = 0;



            // Opcode 13 with the same byte 6 value (0xfe) as the VCP1 frame, so byte 0 is all that
            // tells the two outputs apart.
            cmd[0x0] = (byte)(13);
            cmd[0x1] = (byte)DAC;
            cmd[0x2] = (byte)0;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x6] = 0xfe;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x7] = 0x00;

            // Status handling is the same as in the VCP1 setter: only the return value is checked,
            // and the message goes to ShowMsg or Msg depending on page.
            pass = USB_Transfer(dev, cmd, ref inBuf);

            if (pass != Pass)
            {
                if (page == 0)
                    ShowMsg(dev, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
        }

        /// <summary>
        /// Switches VCP1 and VCP2 with two independent two-step exchanges, VCP1 first. Each
        /// exchange sends opcode 7 with the channel's selector byte, using Fail when the argument
        /// is 0. Only if that select passes does it send the on/off opcode (8 for VCP1, 9 for
        /// VCP2), with 1 for a non-zero argument and 0 for zero.
        /// </summary>
        void SVCC_Switch_SR(int device, byte VCP1, byte VCP2)
        {
            byte[] inBuf = new byte[12];
            byte[] cmd = new byte[12];

            cmd[0x0] = (byte)(7);
            // A zero argument is sent as Fail in the select frame, but as 0 in the on/off frame
            // that follows. Example: VCP1 = 3 sends select byte 3 then on/off byte 1, while VCP1 =
            // 0 sends Fail then 0.
            if (VCP1 == 0)
                cmd[0x1] = (byte)Fail;
            else
                cmd[0x1] = (byte)(VCP1);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            // Select frames carry Fail in byte 6, whereas the on/off frames use 0xfd.
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            // The on/off frame reuses the same cmd array, and every byte is rewritten, so no byte
            // of the select frame carries over.
            if (USB_Transfer(device, cmd, ref inBuf) == Pass)
            {
                cmd[0x0] = 8;
                if (VCP1 == 0)
                    cmd[0x1] = (byte)(0);
                else
                    cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = 0xfd;
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                USB_Transfer(device, cmd, ref inBuf);
            }

            // The VCP2 exchange runs whether or not the VCP1 exchange passed.
            cmd[0x0] = (byte)(7);
            if (VCP2 == 0)
                cmd[0x1] = (byte)Fail;
            else
                cmd[0x1] = (byte)(VCP2);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            if (USB_Transfer(device, cmd, ref inBuf) == Pass)
            {
                // Opcode 9 pairs with the 8 used for VCP1 above. Opcode 8 is also what VCP1Set_SR
                // sends, and byte 6 tells the two frames apart: 0xfe there, 0xfd here.
                cmd[0x0] = (byte)(9);
                if (VCP2 == 0)
                    cmd[0x1] = (byte)(0);
                else
                    cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = 0xfd;
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                USB_Transfer(device, cmd, ref inBuf);
            }
        }

        /// <summary>
        /// Runs the same select-then-switch exchange as SVCC_Switch_SR for the VCP1 argument, with
        /// opcode 32 in the on/off frame.
        /// </summary>
        void FVCC_Switch_SR(int device, byte VCP1, byte VCP2)
        {
            byte[] inBuf = new byte[12];
            byte[] cmd = new byte[12];

            // This select frame is identical to the one SVCC_Switch_SR sends for VCP1, including
            // sending Fail when the argument is 0.
            cmd[0x0] = (byte)(7);
            if (VCP1 == 0)
                cmd[0x1] = (byte)Fail;
            else
                cmd[0x1] = (byte)(VCP1);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            if (USB_Transfer(device, cmd, ref inBuf) == Pass)
            {
                // Only the opcode differs from the SVCC path; the on/off byte follows the same
                // 0-or-1 rule.
                cmd[0x0] = (byte)(32);//0x20
                if (VCP1 == 0)
                    cmd[0x1] = (byte)(0);
                else
                    cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = 0xfd;
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                USB_Transfer(device, cmd, ref inBuf);
            }
        }

        /// <summary>
        /// Sets the VHH1 level with a full scale of 15, so one code step is 15/256 = 0.05859375.
        /// The truncated code always gets one extra count and is sent with opcode 10. Example: 12
        /// gives 204.8, which truncates to 204, plus one is 205. Since 12 is at least 9.5, VHH_se
        /// becomes 0.
        /// </summary>
        void VHH1Set_SR(int device, float Value)
        {
            int pass;
            byte[] cmd = new byte[12];
            byte[] inBuf = new byte[12];
            float FV;
            float LBM;
            ushort DAC;

            int dev = device;

            LBM = 15.0f;
            DAC = 0;
            FV = Value;

            DAC = (ushort)((FV / (LBM / 256.0f)));
            DAC += 1;

            // Same cap at Fail as the VCC setters; byte 1 receives only the low byte of the
            // result.
            if (DAC > Fail)
                DAC = Fail;

            // The threshold is inclusive: exactly 9.5 selects 0, and anything below selects 1. The
            // result is kept in the shared VHH_se field and passed to VHH_set before the code
            // frame goes out.
            if (FV >= 9.5)
                VHH_se = 0;
            else
                VHH_se = 1;

            VHH_set(dev, VHH_se);

            // Zeroing comes after the +1, so a zero request sends 0, not 1.
            if (FV == 0)
                DAC = 0;

            // Opcode 10, with byte 6 = 0xfe, in the same layout as the VCC setter frames.
            cmd[0x0] = (byte)(10);
            cmd[0x1] = (byte)DAC;
            cmd[0x2] = (byte)0;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x6] = 0xfe;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x7] = 0x00;

            pass = USB_Transfer(dev, cmd, ref inBuf);

            if (pass != Pass)
            {
                if (page == 0)
                    ShowMsg(dev, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
        }

        /// <summary>
        /// Overload that applies a circuit-specific correction, like VCP1Set_SR but with the
        /// 15-unit scale. ALL200G gets an offset from a six-band table, ALL300G gets one extra
        /// count, and any other Circuit value gets neither. It sends the same opcode 10 frame as
        /// the two-argument overload.
        /// </summary>
        void VHH1Set_SR(int device, float Value, byte Circuit)
        {
            int pass;
            byte[] cmd = new byte[12];
            byte[] inBuf = new byte[12];
            float FV;
            float LBM;
            ushort DAC;

            int dev = device;

            LBM = 15.0f;
            DAC = 0;
            FV = Value;

            // Bands on the request: below 2 adds 0.65, [2,3) adds 0.68, [3,4) adds 0.7, [4,7) adds
            // 0.72, [7,10) adds 0.75, and 10 or more adds 0.76. Example: a request of 5 becomes
            // 5.72.
            if (Circuit == ALL200G)
            {
                if (FV < 2)
                    FV += 0.65f;
                else if (FV >= 2 && FV < 3)
                    FV += 0.68f;
                else if (FV >= 3 && FV < 4)
                    FV += 0.7f;
                else if (FV >= 4 && FV < 7)
                    FV += 0.72f;
                else if (FV >= 7 && FV< 10)
                    FV += 0.75f;
                else
                    FV += 0.76f;
            }

            // Continuing the example, 5.72 / 0.05859375 = 97.62, which truncates to 97. ALL200G
            // takes no +1, so 97 is sent.
            DAC = (ushort)((FV / (LBM / 256.0f)));

            if (Circuit == ALL300G)
                DAC += 1;

            if (DAC > Fail)
                DAC = Fail;

            // This uses the adjusted FV. For ALL200G a request of 9.0 becomes 9.75 and selects 0,
            // while the same request without the offset selects 1.
            if (FV >= 9.5)
                VHH_se = 0;
            else
                VHH_se = 1;

            VHH_set(dev, VHH_se);

            // Runs after the ALL300G increment, so a zero request on that circuit sends 0.
            if (FV == 0)
                DAC = 0;

            cmd[0x0] = (byte)(10);
            cmd[0x1] = (byte)DAC;
            cmd[0x2] = (byte)0;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x6] = 0xfe;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x7] = 0x00;

            pass = USB_Transfer(dev, cmd, ref inBuf);

            if (pass != Pass)
            {
                if (page == 0)
                    ShowMsg(dev, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
        }

        /// <summary>
        /// VHH2 setter with the same arithmetic as the two-argument VHH1 setter (0.05859375 step,
        /// unconditional +1, cap at Fail, 9.5 threshold), but the frame uses opcode 14. Example: 6
        /// gives 102.4, which truncates to 102, plus one is 103.
        /// </summary>
        void VHH2Set_SR(int device, float Value)
        {
            int pass;
            byte[] cmd = new byte[12];
            byte[] inBuf = new byte[12];
            float FV;
            float LBM;
            ushort DAC;

            int dev = device;

            LBM = 15.0f;
            DAC = 0;
            FV = Value;

            DAC = (ushort)((FV / (LBM / 256.0f)));
            DAC += 1;

            if (DAC > Fail)
                DAC = Fail;

            // Shares VHH_se with the VHH1 setters, so the field holds the selection of whichever
            // channel was set last.
            if (FV >= 9.5)
                VHH_se = 0;
            else
                VHH_se = 1;

            VHH_set(dev, VHH_se);

            if (FV == 0)
                DAC = 0;

            // Opcode 14 is the only difference from the VHH1 frame.
            cmd[0x0] = (byte)(14);
            cmd[0x1] = (byte)DAC;
            cmd[0x2] = (byte)0;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x6] = 0xfe;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x7] = 0x00;

            pass = USB_Transfer(dev, cmd, ref inBuf);

            if (pass != Pass)
            {
                if (page == 0)
                    ShowMsg(dev, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
        }

        /// <summary>
        /// Circuit-aware VHH2 setter with the same offset table and ALL300G increment as the VHH1
        /// overload; it sends opcode 14.
        /// </summary>
        void VHH2Set_SR(int device, float Value, byte Circuit)
        {
            int pass;
            byte[] cmd = new byte[12];
            byte[] inBuf = new byte[12];
            float FV;
            float LBM;
            ushort DAC;

            int dev = device;

            LBM = 15.0f;
            DAC = 0;
            FV = Value;

            // Same six bands as the VHH1 overload. Example: 10 falls in the top band and becomes
            // 10.76, and 10.76 / 0.05859375 = 183.64 gives code 183.
            if (Circuit == ALL200G)
            {
                if (FV < 2)
                    FV += 0.65f;
                else if (FV >= 2 && FV < 3)
                    FV += 0.68f;
                else if (FV >= 3 && FV < 4)
                    FV += 0.7f;
                else if (FV >= 4 && FV < 7)
                    FV += 0.72f;
                else if (FV >= 7 && FV < 10)
                    FV += 0.75f;
                else
                    FV += 0.76f;
            }

            DAC = (ushort)((FV / (LBM / 256.0f)));

            // ALL300G only: one count is added after truncation.
            if (Circuit == ALL300G)
                DAC += 1;

            if (DAC > Fail)
                DAC = Fail;

            if (FV >= 9.5)
                VHH_se = 0;
            else
                VHH_se = 1;

            VHH_set(dev, VHH_se);

            // Runs last, so a zero request ends at code 0 even on ALL300G.
            if (FV == 0)
                DAC = 0;

            cmd[0x0] = (byte)(14);
            cmd[0x1] = (byte)DAC;
            cmd[0x2] = (byte)0;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x6] = 0xfe;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x7] = 0x00;

            pass = USB_Transfer(dev, cmd, ref inBuf);

            if (pass != Pass)
            {
                if (page == 0)
                    ShowMsg(dev, "SYS CMD Fail - DAC Set Voltage", false);
                else
                    Msg.Text = "SYS CMD Fail - DAC Set Voltage";
            }
        }

        /// <summary>
        /// Switches VHH1 and then VHH2 with the same two-step pattern as SVCC_Switch_SR. Each
        /// channel gets a select frame via opcode 7 (Fail for a zero argument). Only if that select
        /// passes does it get an on/off frame, opcode 4 for VHH1 and 5 for VHH2. The second channel
        /// is handled whatever happened to the first.
        /// </summary>
        void SVHH_Switch_SR(int device, byte VHH1, byte VHH2)
        {
            byte[] inBuf = new byte[12];
            byte[] cmd = new byte[12];

            cmd[0x0] = (byte)(7);
            if (VHH1 == 0)
                cmd[0x1] = (byte)Fail;
            else
                cmd[0x1] = (byte)(VHH1);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            if (USB_Transfer(device, cmd, ref inBuf) == Pass)
            {
                // Opcode 4 is also the first frame the DMA write handler sends. That frame has
                // Fail in byte 6, while this on/off frame has 0xfd.
                cmd[0x0] = (byte)(4);
                if (VHH1 == 0)
                    cmd[0x1] = (byte)(0);
                else
                    cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = 0xfd;
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                USB_Transfer(device, cmd, ref inBuf);
            }


            // The VHH2 select frame is rebuilt in full because cmd still holds the VHH1 on/off
            // frame.
            cmd[0x0] = (byte)(7);
            if (VHH2 == 0)
                cmd[0x1] = (byte)Fail;
            else
                cmd[0x1] = (byte)(VHH2);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            if (USB_Transfer(device, cmd, ref inBuf) == Pass)
            {
                // Any non-zero VHH2 argument is sent as 1; only 0 is sent as 0.
                cmd[0x0] = (byte)(5);
                if (VHH2 == 0)
                    cmd[0x1] = (byte)(0);
                else
                    cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = 0xfd;
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                USB_Transfer(device, cmd, ref inBuf);
            }
        }

        /// <summary>
        /// Select-then-switch for VHH1 and VHH2 with on/off opcodes 35 and 37 instead of 4 and 5.
        /// The frames are otherwise the same, and a failed select skips only that channel's on/off
        /// frame.
        /// </summary>
        void FVHH_Switch_SR(int device, byte VHH1, byte VHH2)
        {
            byte[] inBuf = new byte[12];
            byte[] cmd = new byte[12];

            cmd[0x0] = (byte)(7);
            if (VHH1 == 0)
                cmd[0x1] = (byte)Fail;
            else
                cmd[0x1] = (byte)(VHH1);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            if (USB_Transfer(device, cmd, ref inBuf) == Pass)
            {
                cmd[0x0] = (byte)(35);//0x23
                if (VHH1 == 0)
                    cmd[0x1] = (byte)(0);
                else
                    cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = 0xfd;
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                USB_Transfer(device, cmd, ref inBuf);
            }

            // The second channel's exchange does not depend on how the first one went.
            cmd[0x0] = (byte)(7);
            if (VHH2 == 0)
                cmd[0x1] = (byte)Fail;
            else
                cmd[0x1] = (byte)(VHH2);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            if (USB_Transfer(device, cmd, ref inBuf) == Pass)
            {
                cmd[0x0] = (byte)(37);//0x25
                if (VHH2 == 0)
                    cmd[0x1] = (byte)(0);
                else
                    cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = 0xfd;
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                USB_Transfer(device, cmd, ref inBuf);
            }
        }

        /// <summary>
        /// Same pattern for VPP1 and VPP2, with on/off opcodes 39 and 40. Example: VPP1 = 0 and
        /// VPP2 = 2 send select Fail, on/off 0 with opcode 39, select 2, then on/off 1 with opcode
        /// 40. Each on/off frame is sent only if its select passed.
        /// </summary>
        void FVPP_Switch_SR(int device, byte VPP1, byte VPP2)
        {
            byte[] inBuf = new byte[12];
            byte[] cmd = new byte[12];

            cmd[0x0] = (byte)(7);
            // Zero maps to Fail here, while the on/off frame below maps it to 0.
            if (VPP1 == 0)
                cmd[0x1] = (byte)Fail;
            else
                cmd[0x1] = (byte)(VPP1);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            if (USB_Transfer(device, cmd, ref inBuf) == Pass)
            {
                cmd[0x0] = (byte)(39);
                if (VPP1 == 0)
                    cmd[0x1] = (byte)(0);
                else
                    cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = 0xfd;
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                USB_Transfer(device, cmd, ref inBuf);
            }

            cmd[0x0] = (byte)(7);
            if (VPP2 == 0)
                cmd[0x1] = (byte)Fail;
            else
                cmd[0x1] = (byte)(VPP2);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            if (USB_Transfer(device, cmd, ref inBuf) == Pass)
            {
                // Opcode 40 for the second channel, sent only after its own select frame passed.
                cmd[0x0] = (byte)(40);
                if (VPP2 == 0)
                    cmd[0x1] = (byte)(0);
                else
                    cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = 0xfd;
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                USB_Transfer(device, cmd, ref inBuf);
            }
        }

        /// <summary>
        /// Sets the Test_Loop_Stop flag and re-enables the loop buttons and the USB
        /// None/Abort/Reset radio buttons. It sends no command to the hardware itself.
        /// </summary>
        private void Stop_btn_Click(object sender, EventArgs e)
        {
            Test_Loop_Stop = true;
            VCP_Loop_btn.Enabled = true;
            USB_Loop_btn.Enabled = true;
            USB_Loop2_btn.Enabled = true;
            USB_Loop_FX3_btn.Enabled = true;
            USB_None_rbtn.Enabled = true;
            USB_Abort_rbtn.Enabled = true;
            USB_Reset_rbtn.Enabled = true;
        }

        /// <summary>
        /// Writes an 8 MiB counting pattern to device 0 in 128 blocks of 64 KiB. It then sends a
        /// fixed chain of control commands ending in DoCommand, waits until the busy check returns
        /// 82, and shows a 16-bit register value in InformationLabel. Each step runs only if the
        /// previous one passed. At the first failure the handler shows that step's message and
        /// skips the rest. The button is disabled at the start and enabled again only after the
        /// final register read passes.
        /// </summary>
        private void Nios_DMA_W_btn_Click(object sender, EventArgs e)
        {
            int device;
            byte[] cmd = new byte[12];
            byte[] inBuf = new byte[12];
            int pass;
            byte[] tx = new byte[0x8000];
            // One 64 KiB block, refilled on every pass of the outer loop.
            byte[] WR_Buf = new byte[0x10000];
            // The pattern counter is not reset between blocks. The whole 8 MiB is therefore one
            // sequence of words 0, 1, 2 … 2097151, each stored low byte first.
            UInt32 WR_D32 = 0x00000000;
            // Byte offset of the current block, advanced by 65536 after each passed block write.
            UInt64 DMA_Adr = 0;
            UInt32 DMA_WR_Adr;

            // Every frame in this handler goes to device 0.
            device = 0;                  //通道數

            // Disabled for the whole sequence and enabled again only at the successful end.
            Nios_DMA_W_btn.Enabled = false;
            Msg.Text = "";
            InformationLabel.Text = "";

            // First frame: opcode 4 with byte 1 = 0 and Fail in byte 6. Its failure message calls
            // it a system FPGA reset, and the write loop runs only if it passes.
            cmd[0x0] = (byte)(4);
            cmd[0x1] = (byte)(0);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            pass = USB_Transfer(device, cmd, ref inBuf);

            if (pass != Pass)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Reset System FPGA", false);
                else
                    Msg.Text = "SYS CMD Fail - Reset System FPGA";
            }
            else
            {
                // 128 blocks × 65536 bytes = 8,388,608 bytes in total.
                for (int i = 0; i < 128; i++)
                {
                    // Opcode 127 is sent once, after blocks 0–63 (4 MiB) are written and before
                    // block 64. If it fails, the handler returns without writing the remaining
                    // blocks.
                    if (i == 64)
                    {
                        cmd[0x0] = (byte)(127); //SRAM To FIFO
                        cmd[0x1] = (byte)(1);
                        cmd[0x2] = 0x00;
                        cmd[0x3] = 0x00;
                        cmd[0x4] = 0x00;
                        cmd[0x5] = 0x00;
                        cmd[0x6] = (byte)(254);
                        cmd[0x7] = 0x00;
                        cmd[0x8] = 0x00;
                        cmd[0x9] = 0x00;
                        cmd[0xa] = 0x00;
                        cmd[0xb] = 0x00;
                        pass = USB_Transfer(device, cmd, ref inBuf);

                        if (pass != Pass)
                        {
                            if (page == 0)
                                ShowMsg(device, "SYS CMD Fail - SRAM To FIFO", false);
                            else
                                Msg.Text = "SYS CMD Fail - SRAM To FIFO";

                            return;
                        }
                    }

                    // Fills the block with 16384 consecutive 32-bit counter values, low byte
                    // first. Example: block 0 starts 00 00 00 00 01 00 00 00, and block 1 starts
                    // with counter 16384, bytes 00 40 00 00.
                    for (int j = 0; j < 65536; j += 4)
                    {
                        WR_Buf[j] = (byte)(WR_D32 & 0x000000ff);
                        WR_Buf[j + 1] = (byte)((WR_D32 >> 8) & 0x000000ff);
                        WR_Buf[j + 2] = (byte)((WR_D32 >> 16) & 0x000000ff);
                        WR_Buf[j + 3] = (byte)((WR_D32 >> 24) & 0x000000ff);
                        WR_D32++;
                    }

                    // The frame's address counts 4-byte words, so block i goes to word i × 16384.
                    // Example: i = 1 gives 16384 = 0x004000, so bytes 2–4 are 00 40 00. The last
                    // block, i = 127, gives 2080768 = 0x1FC000, which still fits in the three
                    // address bytes.
                    DMA_WR_Adr = (UInt32)(DMA_Adr / 4);

                    cmd[0x0] = (byte)(0); //DMA Write
                    cmd[0x1] = (byte)(0);
                    cmd[0x2] = (byte)DMA_WR_Adr;
                    cmd[0x3] = (byte)(DMA_WR_Adr >> 8);
                    cmd[0x4] = (byte)(DMA_WR_Adr >> 16);
                    cmd[0x5] = (byte)(0);
                    // Byte 6 is 202 for this data-carrying frame and byte 10 is 1. The 65536-byte
                    // payload goes through the USB_Transfer overload that takes a data buffer and
                    // a length.
                    cmd[0x6] = (byte)(202);
                    cmd[0x7] = (byte)(0);
                    cmd[0x8] = (byte)(0);
                    cmd[0x9] = (byte)(0);
                    cmd[0xa] = (byte)(1);
                    cmd[0xb] = (byte)(0);
                    pass = USB_Transfer(device, cmd, WR_Buf, ref inBuf, 65536);

                    // A failed block ends the handler at once; the blocks before it have already
                    // been sent.
                    if (pass != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Write DMA", false);
                        else
                            Msg.Text = "SYS CMD Fail - Write DMA";

                        return;
                    }

                    // Advanced only after a passed write, so the next block's address follows on
                    // directly.
                    DMA_Adr += 65536;
                }

                // Control chain after the data: opcode 15, then 7 with 1, 3 with 1, 3 with 0, 1
                // with 0, 1 with 128, 16, and finally DoCommand. Each frame is sent only if the
                // one before it passed.
                cmd[0x0] = (byte)(15);   //Reset LCU
                cmd[0x1] = (byte)(0);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = (byte)(253);
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                pass = USB_Transfer(device, cmd, ref inBuf);

                if (pass != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                    else
                        Msg.Text = "SYS CMD Fail - Reset LCU";
                }
                else
                {
                    // Byte 6 carries Fail here, as in the supply routines' select frames, while
                    // the neighbouring frames use 253.
                    cmd[0x0] = (byte)(7);    //Seleck LCU
                    cmd[0x1] = (byte)(1);
                    cmd[0x2] = 0x00;
                    cmd[0x3] = 0x00;
                    cmd[0x4] = 0x00;
                    cmd[0x5] = 0x00;
                    cmd[0x6] = (byte)Fail;
                    cmd[0x7] = 0x00;
                    cmd[0x8] = 0x00;
                    cmd[0x9] = 0x00;
                    cmd[0xa] = 0x00;
                    cmd[0xb] = 0x00;
                    pass = USB_Transfer(device, cmd, ref inBuf);

                    if (pass != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                        else
                            Msg.Text = "SYS CMD Fail - Select LCU";
                    }
                    else
                    {
                        cmd[0x0] = (byte)(3);//Seleck LCU
                        cmd[0x1] = (byte)(1);
                        cmd[0x2] = 0x00;
                        cmd[0x3] = 0x00;
                        cmd[0x4] = 0x00;
                        cmd[0x5] = 0x00;
                        cmd[0x6] = (byte)(253);
                        cmd[0x7] = 0x00;
                        cmd[0x8] = 0x00;
                        cmd[0x9] = 0x00;
                        cmd[0xa] = 0x00;
                        cmd[0xb] = 0x00;
                        pass = USB_Transfer(device, cmd, ref inBuf);

                        if (pass != Pass)
                        {
                            if (page == 0)
                                ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                            else
                                Msg.Text = "SYS CMD Fail - Select LCU";
                        }
                        else
                        {
                            // Opcode 3 is sent twice in a row, first with 1 and then with 0 in
                            // byte 1.
                            cmd[0x0] = (byte)(3);//Reset_LCU
                            cmd[0x1] = (byte)(0);
                            cmd[0x2] = 0x00;
                            cmd[0x3] = 0x00;
                            cmd[0x4] = 0x00;
                            cmd[0x5] = 0x00;
                            cmd[0x6] = (byte)Fail;
                            cmd[0x7] = 0x00;
                            cmd[0x8] = 0x00;
                            cmd[0x9] = 0x00;
                            cmd[0xa] = 0x00;
                            cmd[0xb] = 0x00;
                            pass = USB_Transfer(device, cmd, ref inBuf);

                            if (pass != Pass)
                            {
                                if (page == 0)
                                    ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                                else
                                    Msg.Text = "SYS CMD Fail - Reset LCU";
                            }
                            else
                            {
                                // Opcode 1 is also sent twice: first with byte 1 = 0, then with
                                // byte 1 = 128 and byte 3 = 1.
                                cmd[0x0] = (byte)(1);//Set Register
                                cmd[0x1] = (byte)(0);
                                cmd[0x2] = 0x00;
                                cmd[0x3] = 0x00;
                                cmd[0x4] = 0x00;
                                cmd[0x5] = 0x00;
                                cmd[0x6] = (byte)(253);
                                cmd[0x7] = 0x00;
                                cmd[0x8] = 0x00;
                                cmd[0x9] = 0x00;
                                cmd[0xa] = 0x00;
                                cmd[0xb] = 0x00;
                                pass = USB_Transfer(device, cmd, ref inBuf);

                                if (pass != Pass)
                                {
                                    if (page == 0)
                                        ShowMsg(device, "SYS CMD Fail - Set regster", false);
                                    else
                                        Msg.Text = "SYS CMD Fail - Set regster";
                                }
                                else
                                {
                                    // The read handler sends this frame with byte 1 = 1 instead of
                                    // 128. Apart from the DoCommand return ID, that is the only
                                    // difference in its set-up chain.
                                    cmd[0x0] = (byte)(1);
                                    cmd[0x1] = (byte)(128);
                                    cmd[0x2] = 0x00;
                                    cmd[0x3] = 0x01;
                                    cmd[0x4] = 0x00;
                                    cmd[0x5] = 0x00;
                                    cmd[0x6] = (byte)(253);
                                    cmd[0x7] = 0x00;
                                    cmd[0x8] = 0x00;
                                    cmd[0x9] = 0x00;
                                    cmd[0xa] = 0x00;
                                    cmd[0xb] = 0x00;
                                    pass = USB_Transfer(device, cmd, ref inBuf);

                                    if (pass != Pass)
                                    {
                                        if (page == 0)
                                            ShowMsg(device, "SYS CMD Fail - Set regster", false);
                                        else
                                            Msg.Text = "SYS CMD Fail - Set regster";
                                    }
                                    else
                                    {
                                        // If this step fails it reports the same text as the
                                        // opcode 15 step, so the message alone does not tell the
                                        // two apart.
                                        cmd[0x0] = (byte)(16);//SET_NIOS_IO_OUT
                                        cmd[0x1] = (byte)(0);
                                        cmd[0x2] = 0x00;
                                        cmd[0x3] = 0x00;
                                        cmd[0x4] = 0x00;
                                        cmd[0x5] = 0x00;
                                        cmd[0x6] = (byte)(253);
                                        cmd[0x7] = 0x00;
                                        cmd[0x8] = 0x00;
                                        cmd[0x9] = 0x00;
                                        cmd[0xa] = 0x00;
                                        cmd[0xb] = 0x00;
                                        pass = USB_Transfer(device, cmd, ref inBuf);

                                        if (pass != Pass)
                                        {
                                            if (page == 0)
                                                ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                                            else
                                                Msg.Text = "SYS CMD Fail - Reset LCU";
                                        }
                                        else
                                        {
                                            // DoCommand is a constant opcode, and byte 4 carries
                                            // the return ID; the read handler sends 128 in that
                                            // byte.
                                            cmd[0x0] = (byte)DoCommand;
                                            cmd[0x1] = (byte)(0);
                                            cmd[0x2] = 0x00;
                                            cmd[0x3] = 0x00;
                                            cmd[0x4] = (byte)(192);   //Return ID=192
                                            cmd[0x5] = 0x00;
                                            cmd[0x6] = (byte)(253);
                                            cmd[0x7] = 0x00;
                                            cmd[0x8] = 0x00;
                                            cmd[0x9] = 0x00;
                                            cmd[0xa] = 0x00;
                                            cmd[0xb] = 0x00;
                                            pass = USB_Transfer(device, cmd, ref inBuf);

                                            if (pass != Pass)
                                            {
                                                if (page == 0)
                                                    ShowMsg(device, "SYS CMD Fail - DoCommand", false);
                                                else
                                                    Msg.Text = "SYS CMD Fail - DoCommand";
                                            }
                                            else
                                            {
                                                // Busy poll: it sleeps L3 before each check, then
                                                // sends opcode 136 and leaves only when reply byte 1
                                                // equals 82. A failed check returns from the
                                                // handler. There is no retry count, so the loop runs
                                                // until one of those two things happens.
                                                while (true)
                                                {
                                                    System.Threading.Thread.Sleep(L3);
                                                    cmd[0x0] = (byte)(136); //Check_LCU Busy
                                                    cmd[0x1] = (byte)(0);
                                                    cmd[0x2] = 0x00;
                                                    cmd[0x3] = 0x00;
                                                    cmd[0x4] = 0x00;
                                                    cmd[0x5] = 0x00;
                                                    cmd[0x6] = (byte)(254);
                                                    cmd[0x7] = 0x00;
                                                    cmd[0x8] = 0x00;
                                                    cmd[0x9] = 0x00;
                                                    cmd[0xa] = 0x00;
                                                    cmd[0xb] = 0x00;
                                                    pass = USB_Transfer(device, cmd, ref inBuf);

                                                    if (pass != Pass)
                                                    {
                                                        if (page == 0)
                                                            ShowMsg(device, "SYS CMD Fail - Check LCU Busy", false);
                                                        else
                                                            Msg.Text = "SYS CMD Fail - Check LCU Busy";
                                                        return;
                                                    }

                                                    if (inBuf[1] == 82)
                                                        break;
                                                }

                                                // Byte 6 is 252 for this read frame, and the value
                                                // comes back in reply bytes 1 and 2.
                                                cmd[0x0] = (byte)(2);      //Read Register
                                                cmd[0x1] = (byte)(0);
                                                cmd[0x2] = 0x00;
                                                cmd[0x3] = 0x00;
                                                cmd[0x4] = 0x00;
                                                cmd[0x5] = 0x00;
                                                cmd[0x6] = (byte)(252);
                                                cmd[0x7] = 0x00;
                                                cmd[0x8] = 0x00;
                                                cmd[0x9] = 0x00;
                                                cmd[0xa] = 0x00;
                                                cmd[0xb] = 0x00;
                                                pass = USB_Transfer(device, cmd, ref inBuf);

                                                if (pass != Pass)
                                                {
                                                    if (page == 0)
                                                        ShowMsg(device, "SYS CMD Fail - Get Regster", false);
                                                    else
                                                        Msg.Text = "SYS CMD Fail - Get Regster";
                                                }
                                                else
                                                {
                                                    // Shows byte 2 and then byte 1 as two-digit hex, so
                                                    // byte 2 is the high byte. Example: reply byte 1 =
                                                    // 0x34 and byte 2 = 0x12 display as 1234.
                                                    InformationLabel.Text = inBuf[2].ToString("X2") + inBuf[1].ToString("X2");
                                                    Nios_DMA_W_btn.Enabled = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads 64 KiB back from device 0 in two 32 KiB transfers. Before that it runs the same
        /// select, reset and register set-up as the write handler, with register value 1 and return
        /// ID 128. After the reads it waits for the busy check to return 82, then compares the data
        /// with the start of the write pattern. Msg shows Pass when every word matches and Fail at
        /// the first mismatch. Set-up or transfer failures show a message and end the handler.
        /// </summary>
        private void Nios_DMA_R_btn_Click(object sender, EventArgs e)
        {
            int device;
            byte[] cmd = new byte[12];
            // Sized 32768 because the read transfers below land in it; the 12-byte command replies
            // use the same buffer.
            byte[] inBuf = new byte[0x8000];
            int pass;
            // Collects both 32 KiB reads, the first at offset 0 and the second at 32768.
            byte[] RD_Buf = new byte[0x10000];

            Nios_DMA_R_btn.Enabled = false;
            device = 0;                  //通道數

            Msg.Text = "";
            InformationLabel.Text = "";

            // This chain has no opcode 4, no block writes and no opcode 15. It starts at the
            // select step of the write handler's chain.
            cmd[0x0] = (byte)(7);    //Seleck LCU
            cmd[0x1] = (byte)(1);
            cmd[0x2] = 0x00;
            cmd[0x3] = 0x00;
            cmd[0x4] = 0x00;
            cmd[0x5] = 0x00;
            cmd[0x6] = (byte)Fail;
            cmd[0x7] = 0x00;
            cmd[0x8] = 0x00;
            cmd[0x9] = 0x00;
            cmd[0xa] = 0x00;
            cmd[0xb] = 0x00;
            pass = USB_Transfer(device, cmd, ref inBuf);

            if (pass != Pass)
            {
                if (page == 0)
                    ShowMsg(device, "SYS CMD Fail - Select LCU", false);
                else
                    Msg.Text = "SYS CMD Fail - Select LCU";
            }
            else
            {
                cmd[0x0] = (byte)(3);//Seleck LCU
                cmd[0x1] = (byte)(1);
                cmd[0x2] = 0x00;
                cmd[0x3] = 0x00;
                cmd[0x4] = 0x00;
                cmd[0x5] = 0x00;
                cmd[0x6] = (byte)(253);
                cmd[0x7] = 0x00;
                cmd[0x8] = 0x00;
                cmd[0x9] = 0x00;
                cmd[0xa] = 0x00;
                cmd[0xb] = 0x00;
                pass = USB_Transfer(device, cmd, ref inBuf);

                if (pass != Pass)
                {
                    if (page == 0)
                        ShowMsg(device, "SYS CMD Fail ", false);
                    else
                        Msg.Text = "SYS CMD Fail ";
                }
                else
                {
                    cmd[0x0] = (byte)(3);//Reset_LCU
                    cmd[0x1] = (byte)(0);
                    cmd[0x2] = 0x00;
                    cmd[0x3] = 0x00;
                    cmd[0x4] = 0x00;
                    cmd[0x5] = 0x00;
                    cmd[0x6] = (byte)Fail;
                    cmd[0x7] = 0x00;
                    cmd[0x8] = 0x00;
                    cmd[0x9] = 0x00;
                    cmd[0xa] = 0x00;
                    cmd[0xb] = 0x00;
                    pass = USB_Transfer(device, cmd, ref inBuf);

                    if (pass != Pass)
                    {
                        if (page == 0)
                            ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                        else
                            Msg.Text = "SYS CMD Fail - Reset LCU";
                    }
                    else
                    {
                        cmd[0x0] = (byte)(1);//Set Register
                        cmd[0x1] = (byte)(0);
                        cmd[0x2] = 0x00;
                        cmd[0x3] = 0x00;
                        cmd[0x4] = 0x00;
                        cmd[0x5] = 0x00;
                        cmd[0x6] = (byte)(253);
                        cmd[0x7] = 0x00;
                        cmd[0x8] = 0x00;
                        cmd[0x9] = 0x00;
                        cmd[0xa] = 0x00;
                        cmd[0xb] = 0x00;
                        pass = USB_Transfer(device, cmd, ref inBuf);

                        if (pass != Pass)
                        {
                            if (page == 0)
                                ShowMsg(device, "SYS CMD Fail - Set regster", false);
                            else
                                Msg.Text = "SYS CMD Fail - Set regster";
                        }
                        else
                        {
                            // Byte 1 is 1 here, where the write handler sends 128; bytes 3 and 6
                            // are the same.
                            cmd[0x0] = (byte)(1);
                            cmd[0x1] = (byte)(1);
                            cmd[0x2] = 0x00;
                            cmd[0x3] = 0x01;
                            cmd[0x4] = 0x00;
                            cmd[0x5] = 0x00;
                            cmd[0x6] = (byte)(253);
                            cmd[0x7] = 0x00;
                            cmd[0x8] = 0x00;
                            cmd[0x9] = 0x00;
                            cmd[0xa] = 0x00;
                            cmd[0xb] = 0x00;
                            pass = USB_Transfer(device, cmd, ref inBuf);

                            if (pass != Pass)
                            {
                                if (page == 0)
                                    ShowMsg(device, "SYS CMD Fail - Set regster", false);
                                else
                                    Msg.Text = "SYS CMD Fail - Set regster";
                            }
                            else
                            {
                                cmd[0x0] = (byte)(16);//SET_NIOS_IO_OUT
                                cmd[0x1] = (byte)(0);
                                cmd[0x2] = 0x00;
                                cmd[0x3] = 0x00;
                                cmd[0x4] = 0x00;
                                cmd[0x5] = 0x00;
                                cmd[0x6] = (byte)(253);
                                cmd[0x7] = 0x00;
                                cmd[0x8] = 0x00;
                                cmd[0x9] = 0x00;
                                cmd[0xa] = 0x00;
                                cmd[0xb] = 0x00;
                                pass = USB_Transfer(device, cmd, ref inBuf);

                                if (pass != Pass)
                                {
                                    if (page == 0)
                                        ShowMsg(device, "SYS CMD Fail - Reset LCU", false);
                                    else
                                        Msg.Text = "SYS CMD Fail - Reset LCU";
                                }
                                else
                                {
                                    // The same DoCommand frame as the write handler except for
                                    // byte 4.
                                    cmd[0x0] = (byte)DoCommand;
                                    cmd[0x1] = (byte)(0);
                                    cmd[0x2] = 0x00;
                                    cmd[0x3] = 0x00;
                                    cmd[0x4] = (byte)(128);   //Return ID=128
                                    cmd[0x5] = 0x00;
                                    cmd[0x6] = (byte)(253);
                                    cmd[0x7] = 0x00;
                                    cmd[0x8] = 0x00;
                                    cmd[0x9] = 0x00;
                                    cmd[0xa] = 0x00;
                                    cmd[0xb] = 0x00;
                                    pass = USB_Transfer(device, cmd, ref inBuf);

                                    if (pass != Pass)
                                    {
                                        if (page == 0)
                                            ShowMsg(device, "SYS CMD Fail - DoCommand", false);
                                        else
                                            Msg.Text = "SYS CMD Fail - DoCommand";
                                    }
                                    else
                                    {
                                        // Two passes, each one waiting on CheckRAM with argument
                                        // 2000 and then reading 32768 bytes. A false CheckRAM ends
                                        // the handler without any message from this method.
                                        for (int i = 0; i < 2; i++)
                                        {
                                            if (!CheckRAM(device, 2000))
                                                return;

                                            // Read frame: opcode 0 like the DMA write, but byte 6
                                            // is 201 instead of 202 and byte 9 is 128. Address
                                            // bytes 2–4 stay 0, so both passes send the same
                                            // frame.
                                            cmd[0x0] = (byte)(0);
                                            cmd[0x1] = (byte)(0);
                                            cmd[0x2] = 0x00;
                                            cmd[0x3] = 0x00;
                                            cmd[0x4] = 0x00;
                                            cmd[0x5] = 0x00;
                                            cmd[0x6] = (byte)(201);
                                            cmd[0x7] = 0x00;
                                            cmd[0x8] = 0x00;
                                            cmd[0x9] = (byte)(128);
                                            cmd[0xa] = 0x00;
                                            cmd[0xb] = 0x00;
                                            // This overload also takes cmd as its data argument
                                            // and a length of 32768; the data arrives in inBuf.
                                            pass = USB_Transfer(device, cmd, cmd, ref inBuf, 32768);

                                            if (pass != Pass)
                                            {
                                                if (page == 0)
                                                    ShowMsg(device, "SYS CMD Fail - Read DMA", false);
                                                else
                                                    Msg.Text = "SYS CMD Fail - Read DMA";
                                                return;
                                            }

                                            // Pass 0 fills RD_Buf[0..32767] and pass 1 fills
                                            // RD_Buf[32768..65535].
                                            System.Array.Copy(inBuf, 0, RD_Buf, i * 32 * 1024, 32768);
                                        }

                                        // Busy poll after the reads. Unlike the write handler, it
                                        // checks first and sleeps L3 only when reply byte 1 is not
                                        // 82.
                                        while (true)
                                        {
                                            cmd[0x0] = (byte)(136); //Check_LCU Busy
                                            cmd[0x1] = (byte)(0);
                                            cmd[0x2] = 0x00;
                                            cmd[0x3] = 0x00;
                                            cmd[0x4] = 0x00;
                                            cmd[0x5] = 0x00;
                                            cmd[0x6] = (byte)(254);
                                            cmd[0x7] = 0x00;
                                            cmd[0x8] = 0x00;
                                            cmd[0x9] = 0x00;
                                            cmd[0xa] = 0x00;
                                            cmd[0xb] = 0x00;
                                            pass = USB_Transfer(device, cmd, ref inBuf);

                                            if (pass != Pass)
                                            {
                                                if (page == 0)
                                                    ShowMsg(device, "SYS CMD Fail - Check LCU Busy", false);
                                                else
                                                    Msg.Text = "SYS CMD Fail - Check LCU Busy";
                                                return;
                                            }

                                            if (inBuf[1] == 82)
                                                break;
                                            System.Threading.Thread.Sleep(L3);
                                        }

                                        // Set to Pass before the check and overwritten only on a
                                        // mismatch.
                                        Msg.Text = "Pass";
                                        // j is the expected counter for word i/4, compared byte by
                                        // byte, low byte first. The expected data is the write
                                        // handler's block 0 (words 0–16383). Example: i = 1024
                                        // means j = 256, which expects 00 01 00 00.
                                        for (int i = 0, j = 0; i < 65536; i += 4, j++)
                                        {
                                            if ((RD_Buf[i] != (byte)j) || (RD_Buf[i + 1] != (byte)(j >> 8)) || (RD_Buf[i + 2] != (byte)(j >> 16))
                                                || (RD_Buf[i + 3] != (byte)(j >> 24)))
                                            {
                                                // Stops at the first bad word; later words are not
                                                // examined.
                                                Msg.Text = "Fail";
                                                break;
                                            }
                                        }

                                        // Reached after the comparison whatever its result; the
                                        // earlier returns skip it.
                                        Nios_DMA_R_btn.Enabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
