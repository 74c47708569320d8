/*
 * Runs self-checks on a tester board over USB. Each check sends 12-byte commands through
 * USB_Transfer, programs supply setpoints, relays and switches, reads ADC counts per socket
 * through Get_PIC16F689_ADC, scales them to volts and stores measured values and Pass/Fail strings
 * in the form's per-socket arrays. Sockets are an 8-bit mask with one bit per socket, and the
 * loops handle set bits one at a time so each reading is taken on a single socket. Check_UHD
 * builds a mask in that same layout. The supply checks first mark each selected socket Pass, then
 * measure low level, high level and off, and overwrite a result with Fail when a reading leaves
 * its window.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace UHD_700G_TEST_QC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Volts per ADC count before the divider scaling that each check applies. For example,
        /// 1000 counts times AdcStep gives 2.44140625.
        /// </summary>
        private const double AdcStep = 0.00244140625;

        /// <summary>
        /// Builds a command in place: it zeroes the whole buffer, then sets bytes 0, 1, 2 and 6.
        /// Clearing first stops bytes left over from an earlier command or reply from being sent
        /// again. The buffer must be at least 7 bytes long; the callers pass 12.
        /// </summary>
        private static void FillCommand(byte[] command, byte code, byte param1, byte param2, byte flag)
        {
            Array.Clear(command, 0, command.Length);
            command[0] = code;
            command[1] = param1;
            command[2] = param2;
            command[6] = flag;
        }

        /// <summary>
        /// Picks a per-pair command code for the lowest socket pair that has any bit set. Sockets
        /// 0–1 give 135, 2–3 give 136, 4–5 give 137 and 6–7 give 138. For example, 0x08 gives 136,
        /// and 0x05 gives 135 because the first test matches. An empty mask gives 15.
        /// </summary>
        private static byte LcuCommand(byte sockets)
        {
            if ((sockets & 0x03) != 0) return 135;
            if ((sockets & 0x0C) != 0) return 136;
            if ((sockets & 0x30) != 0) return 137;
            if ((sockets & 0xC0) != 0) return 138;
            return 15;
        }

        /// <summary>
        /// Checks a ±5% window around target; the comparison is done in double because 1.05 and
        /// 0.95 are double literals. For target 3.6 it passes 3.42..3.78, and for target 5 it
        /// passes 4.75..5.25. Values exactly on an edge count as in range.
        /// </summary>
        private static bool OutOfRange(float volts, float target)
        {
            return volts > target * 1.05 || volts < target * 0.95;
        }

        /// <summary>
        /// Sends two code-15 actions (65, then 84) and then queries each of the four socket pairs
        /// with codes 135..138. It builds a mask with bit 2*lcu set when reply[1] is 85 and bit
        /// 2*lcu+1 set when reply[3] is 85. Finally it sends that mask with action 170. Any failed
        /// transfer sets Msg.Text and returns 0, so a failure looks the same as a board with no
        /// sockets found.
        /// </summary>
        private byte Check_UHD(int device)
        {
            int result;
            byte found = 0;
            byte[] reply = new byte[12];
            byte[] command = new byte[12];

            FillCommand(command, 15, 65, Fail, Fail);
            result = USB_Transfer(device, command, ref reply);
            if (result != 0)
            {
                Msg.Text = "SYS CMD Fail - PIC Action";
                return 0;
            }
            Thread.Sleep(L3);

            FillCommand(command, 15, 84, Fail, Fail);
            result = USB_Transfer(device, command, ref reply);
            if (result != 0)
            {
                Msg.Text = "SYS CMD Fail - PIC Action";
                return 0;
            }
            Thread.Sleep(L3);

            for (int lcu = 0; lcu < 4; lcu++)
            {
                FillCommand(command, (byte)(135 + lcu), 0, 0, Fail);
                result = USB_Transfer(device, command, ref reply);
                if (result != 0)
                {
                    Msg.Text = "SYS CMD Fail - Select LCU";
                    return 0;
                }
                // Example: with lcu 2 and both reply bytes 85, found gets 0x10 | 0x20 = 0x30,
                // which is sockets 4 and 5.
                if (reply[1] == 85) found |= (byte)(1 << (2 * lcu));
                if (reply[3] == 85) found |= (byte)(2 << (2 * lcu));
            }

            FillCommand(command, 15, 170, found, Fail);
            result = USB_Transfer(device, command, ref reply);
            // This wait comes before the result check, so the delay happens even when the transfer
            // failed.
            Thread.Sleep(L3);
            if (result != 0)
            {
                Msg.Text = "SYS CMD Fail - PIC Action";
                return 0;
            }
            return found;
        }

        /// <summary>
        /// Reads one 16-bit ADC value for a socket mask, using the same action sequence as
        /// Check_UHD. It selects the pair through LcuCommand, triggers measurement code Measure,
        /// waits 20 ms, and reads the pair again to collect the value. It returns 0 when the pair
        /// does not answer 85 on either side or when the final transfer fails, so a caller cannot
        /// tell a failure from a real zero reading. The earlier transfer results are not checked.
        /// </summary>
        private ushort Get_PIC16F689_ADC(int device, byte sockets, byte Measure)
        {
            byte[] reply = new byte[12];
            byte[] command = new byte[12];

            FillCommand(command, 15, 65, sockets, Fail);
            USB_Transfer(device, command, ref reply);
            Thread.Sleep(L3);

            FillCommand(command, 15, 84, sockets, Fail);
            USB_Transfer(device, command, ref reply);
            Thread.Sleep(L3);

            FillCommand(command, LcuCommand(sockets), 0, 0, Fail);
            USB_Transfer(device, command, ref reply);
            if (reply[1] != 85 && reply[3] != 85)
                return 0;

            FillCommand(command, 15, Measure, sockets, Fail);
            USB_Transfer(device, command, ref reply);
            Thread.Sleep(20);

            FillCommand(command, LcuCommand(sockets), 0, 0, Fail);
            if (USB_Transfer(device, command, ref reply) != 0)
                return 0;

            // Even socket bits (0x55) take the little-endian value from reply[1..2], and odd bits
            // (0xAA) take it from reply[3..4]. For example, socket 0x08 uses reply[3] | reply[4]
            // << 8. A mask with both even and odd bits reads the even side.
            if ((sockets & 0x55) != 0)
                return (ushort)(reply[1] | reply[2] << 8);
            if ((sockets & 0xAA) != 0)
                return (ushort)(reply[3] | reply[4] << 8);
            return 0;
        }

        /// <summary>
        /// Tests VCP1 when Set_VCC is 8 and VCP2 otherwise; the two cases use ADC channel 3 and 4.
        /// Readings are scaled by 1820/820 (about 2.2195). For example, 1000 counts gives about
        /// 5.419 V, which fails the 5 V window. The sense path runs for both supplies. The force
        /// path runs only for VCP1, because the method returns before it when first is false.
        /// </summary>
        private void Check_VCC(int device, byte sockets, byte Set_VCC)
        {
            bool first = Set_VCC == 8;
            byte channel = first ? (byte)3 : (byte)4;
            ushort raw;
            uint sum;
            float volts, target;
            string label;
            string[] hiPins, lowPins, offPins, sHiPins, sLowPins, sOffPins;
            string[] fHiPins = new string[8];
            string[] fLowPins = new string[8];
            string[] fOffPins = new string[8];

            if (first)
            {
                offPins = Volt_VCP1_OFF_Pin;
                lowPins = Volt_VCP1_LOW_Pin;
                hiPins = Volt_VCP1_HI_Pin;
                sOffPins = Volt_SVCP1_OFF_Pin;
                sLowPins = Volt_SVCP1_LOW_Pin;
                sHiPins = Volt_SVCP1_HI_Pin;
                fOffPins = Volt_FVCP1_OFF_Pin;
                fLowPins = Volt_FVCP1_LOW_Pin;
                fHiPins = Volt_FVCP1_HI_Pin;
                label = "VCP1 ";
            }
            else
            {
                offPins = Volt_VCP2_OFF_Pin;
                lowPins = Volt_VCP2_LOW_Pin;
                hiPins = Volt_VCP2_HI_Pin;
                sOffPins = Volt_SVCP2_OFF_Pin;
                sLowPins = Volt_SVCP2_LOW_Pin;
                sHiPins = Volt_SVCP2_HI_Pin;
                label = "VCP2 ";
            }

            // Marks every selected socket Pass before measuring. Later stages only overwrite
            // entries with Fail, so unselected sockets keep their previous strings.
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) != 0)
                {
                    lowPins[i] = label + "LOW Pass";
                    hiPins[i] = label + "HI Pass";
                    offPins[i] = label + "OFF Pass";
                    sLowPins[i] = "S" + label + "LOW Pass";
                    sHiPins[i] = "S" + label + "HI Pass";
                    sOffPins[i] = "S" + label + "OFF Pass";
                    fLowPins[i] = "F" + label + "LOW Pass";
                    fHiPins[i] = "F" + label + "HI Pass";
                    fOffPins[i] = "F" + label + "OFF Pass";
                }
            }

            // Sense path, low level
            target = 3.6f;
            // The sense low setpoint is raised by 0.0036 above target, but the reading is still
            // judged against 3.6 itself.
            if (first) VCP1Set_SR(device, (float)(target + 0.0036), ALL300G); else VCP2Set_SR(device, (float)(target + 0.0036));
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                byte socket = (byte)(1 << i);
                // Per socket, relay 50 or 51 (chosen by supply) and relay 49 are set to 0, and
                // that socket's sense switch is closed, so only one socket is measured at a time.
                if (first) RelaySetting(device, socket, 50, 0); else RelaySetting(device, socket, 51, 0);
                RelaySetting(device, socket, 49, 0);
                if (first) SVCC_Switch_SR(device, socket, 0); else SVCC_Switch_SR(device, 0, socket);
                sum = 0u;
                // Averages five readings taken after waits of 200, 215, 230, 245 and 260 ms. A
                // uint sum cannot overflow, since 5 × 65535 fits. The division is integer, so the
                // average is truncated before it is scaled.
                for (int k = 0; k < 5; k++)
                {
                    Thread.Sleep(200 + 15 * k);
                    sum += Get_PIC16F689_ADC(device, socket, channel);
                }
                sum /= 5u;
                volts = (float)(sum * AdcStep * 1820d / 820d);
                if (OutOfRange(volts, target))
                {
                    lowPins[i] = label + "LOW Fail";
                    // Fail strings are built from the already-updated entry, so the S array gets
                    // "SVCP1 LOW Fail" rather than a separate text.
                    sLowPins[i] = "S" + lowPins[i];
                }
                if (first) SVCP1_LVHI[i] = volts; else SVCP2_LVHI[i] = volts;
            }

            // Sense path, high level
            RelaySetting(device, sockets, 49, 1);
            target = 5f;
            if (first)
            {
                VCP1Set_SR(device, target, ALL300G);
                SVCC_Switch_SR(device, sockets, 0);
            }
            else
            {
                VCP2Set_SR(device, target);
                SVCC_Switch_SR(device, 0, sockets);
            }
            Thread.Sleep(200);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(50);
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), channel);
                volts = (float)(raw * AdcStep * 1820d / 820d);
                if (OutOfRange(volts, target))
                {
                    hiPins[i] = label + "HI Fail";
                    sHiPins[i] = "S" + hiPins[i];
                }
                if (first) SVCP1_HVLI[i] = volts; else SVCP2_HVLI[i] = volts;
            }

            // Sense path, off
            SVCC_Switch_SR(device, 0, 0);
            if (first) VCP1Set_SR(device, 0f); else VCP2Set_SR(device, 0f);
            Thread.Sleep(200);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(100);
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), channel);
                volts = (float)(raw * AdcStep * 1820d / 820d);
                if (volts > 0.1)
                {
                    offPins[i] = label + "OFF Fail";
                    sOffPins[i] = "S" + offPins[i];
                }
            }
            // Both supply relays are set back to 1 for the whole mask, whichever supply was
            // tested, leaving the force path a known starting state.
            RelaySetting(device, sockets, 50, 1);
            RelaySetting(device, sockets, 51, 1);

            if (!first)
                return;

            // Force path, low level
            target = 3.6f;
            // The force path uses ALL200G where the sense path uses ALL300G, and it always reads
            // ADC channel 3.
            VCP1Set_SR(device, target, ALL200G);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                byte socket = (byte)(1 << i);
                RelaySetting(device, socket, 50, 0);
                FVCC_Switch_SR(device, socket, 0);
                Thread.Sleep(200);
                raw = Get_PIC16F689_ADC(device, socket, 3);
                volts = (float)(raw * AdcStep * 1820d / 820d);
                // On a miss, the setpoint is moved 0.293 V against the error and the socket is
                // read once more; only that second reading decides Fail and is stored. The
                // setpoint is then put back to target so the next socket starts from 3.6. For
                // example, a first reading of 3.9 triggers a retry at 3.307 V.
                if (OutOfRange(volts, target))
                {
                    if (volts > target * 1.05) VCP1Set_SR(device, (float)(target - 0.293), ALL200G); else VCP1Set_SR(device, (float)(target + 0.293), ALL200G);
                    Thread.Sleep(200);
                    raw = Get_PIC16F689_ADC(device, socket, 3);
                    volts = (float)(raw * AdcStep * 1820d / 820d);
                    if (OutOfRange(volts, target))
                    {
                        // lowPins is shared with the sense path, so a sense-path Fail stays in
                        // place even when the force path passes.
                        lowPins[i] = label + "LOW Fail";
                        fLowPins[i] = "F" + lowPins[i];
                    }
                    VCP1Set_SR(device, target, ALL200G);
                }
                FVCP1_LVHI[i] = volts;
            }

            // Force path, high level
            RelaySetting(device, sockets, 49, 1);
            target = 5f;
            VCP1Set_SR(device, target, ALL200G);
            FVCC_Switch_SR(device, sockets, 0);
            Thread.Sleep(200);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                byte socket = (byte)(1 << i);
                Thread.Sleep(50);
                raw = Get_PIC16F689_ADC(device, socket, 3);
                volts = (float)(raw * AdcStep * 1820d / 820d);
                if (OutOfRange(volts, target))
                {
                    // Same one-retry correction as the low level, around 5 V: the setpoint moves
                    // to 4.707 or 5.293 for the retry.
                    if (volts > target * 1.05) VCP1Set_SR(device, (float)(target - 0.293), ALL200G); else VCP1Set_SR(device, (float)(target + 0.293), ALL200G);
                    Thread.Sleep(200);
                    raw = Get_PIC16F689_ADC(device, socket, 3);
                    volts = (float)(raw * AdcStep * 1820d / 820d);
                    if (OutOfRange(volts, target))
                    {
                        hiPins[i] = label + "HI Fail";
                        fHiPins[i] = "F" + hiPins[i];
                    }
                    VCP1Set_SR(device, target, ALL200G);
                }
                FVCP1_HVLI[i] = volts;
            }

            // Force path, off
            FVCC_Switch_SR(device, 0, 0);
            VCP1Set_SR(device, 0f);
            Thread.Sleep(200);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(100);
                // Reads the force path off level on channel 3 with the same 0.1 V limit as the
                // sense path off check.
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), 3);
                volts = (float)(raw * AdcStep * 1820d / 820d);
                if (volts > 0.1)
                {
                    offPins[i] = label + "OFF Fail";
                    fOffPins[i] = "F" + offPins[i];
                }
            }
            RelaySetting(device, sockets, 50, 1);
            RelaySetting(device, sockets, 51, 1);
        }

        /// <summary>
        /// Tests VHH1 when Set_VHH equals L3 and VHH2 otherwise, using ADC channel 8 or L3. Both
        /// the sense path and the force path run for either supply. Readings are scaled by 1200/200
        /// = 6. For example, 854 counts gives about 12.51 V, inside the 12.5 V window of
        /// 11.875..13.125.
        /// </summary>
        private void Check_VHH(int device, byte sockets, byte Set_VHH)
        {
            bool first = Set_VHH == L3;
            byte channel = first ? (byte)8 : (byte)L3;
            ushort raw;
            float volts, target;
            string label;
            string[] hiPins, lowPins, offPins, sHiPins, sLowPins, sOffPins, fHiPins, fLowPins, fOffPins;

            if (first)
            {
                offPins = Volt_VHH1_OFF_Pin;
                lowPins = Volt_VHH1_LOW_Pin;
                hiPins = Volt_VHH1_HI_Pin;
                sOffPins = Volt_SVHH1_OFF_Pin;
                sLowPins = Volt_SVHH1_LOW_Pin;
                sHiPins = Volt_SVHH1_HI_Pin;
                fOffPins = Volt_FVHH1_OFF_Pin;
                fLowPins = Volt_FVHH1_LOW_Pin;
                fHiPins = Volt_FVHH1_HI_Pin;
                label = "VHH1 ";
            }
            else
            {
                offPins = Volt_VHH2_OFF_Pin;
                lowPins = Volt_VHH2_LOW_Pin;
                hiPins = Volt_VHH2_HI_Pin;
                sOffPins = Volt_SVHH2_OFF_Pin;
                sLowPins = Volt_SVHH2_LOW_Pin;
                sHiPins = Volt_SVHH2_HI_Pin;
                fOffPins = Volt_FVHH2_OFF_Pin;
                fLowPins = Volt_FVHH2_LOW_Pin;
                fHiPins = Volt_FVHH2_HI_Pin;
                label = "VHH2 ";
            }

            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) != 0)
                {
                    lowPins[i] = label + "LOW Pass";
                    hiPins[i] = label + "HI Pass";
                    offPins[i] = label + "OFF Pass";
                    sLowPins[i] = "S" + label + "LOW Pass";
                    sHiPins[i] = "S" + label + "HI Pass";
                    sOffPins[i] = "S" + label + "OFF Pass";
                    fLowPins[i] = "F" + label + "LOW Pass";
                    fHiPins[i] = "F" + label + "HI Pass";
                    fOffPins[i] = "F" + label + "OFF Pass";
                }
            }

            // Sense path, low level
            target = 3.6f;
            if (first) VHH1Set_SR(device, target, ALL300G); else VHH2Set_SR(device, target, ALL300G);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                byte socket = (byte)(1 << i);
                // Relay 53 or 54 (chosen by supply) and relay 52 are set to 0 for this socket
                // only. This path takes a single reading rather than an average.
                if (first) RelaySetting(device, socket, 53, 0); else RelaySetting(device, socket, 54, 0);
                RelaySetting(device, socket, 52, 0);
                if (first) SVHH_Switch_SR(device, socket, 0); else SVHH_Switch_SR(device, 0, socket);
                Thread.Sleep(200);
                raw = Get_PIC16F689_ADC(device, socket, channel);
                volts = (float)(raw * AdcStep * 1200d / 200d);
                if (OutOfRange(volts, target))
                {
                    lowPins[i] = label + "LOW Fail";
                    sLowPins[i] = "S" + lowPins[i];
                }
                if (first) SVHH1_LVHI[i] = volts; else SVHH2_LVHI[i] = volts;
            }

            // Sense path, high level
            RelaySetting(device, sockets, 52, 1);
            target = 12.5f;
            if (first)
            {
                VHH1Set_SR(device, target, ALL300G);
                SVHH_Switch_SR(device, sockets, 0);
            }
            else
            {
                VHH2Set_SR(device, target, ALL300G);
                SVHH_Switch_SR(device, 0, sockets);
            }
            Thread.Sleep(200);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(50);
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), channel);
                volts = (float)(raw * AdcStep * 1200d / 200d);
                if (OutOfRange(volts, target))
                {
                    hiPins[i] = label + "HI Fail";
                    sHiPins[i] = "S" + hiPins[i];
                }
                if (first) SVHH1_HVLI[i] = volts; else SVHH2_HVLI[i] = volts;
            }

            // Sense path, off
            SVHH_Switch_SR(device, 0, 0);
            if (first) VHH1Set_SR(device, 0f); else VHH2Set_SR(device, 0f);
            // The off stage waits 1000 ms here, longer than the 200 ms VCC off wait, before any
            // socket is checked against 0.1 V.
            Thread.Sleep(1000);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(50);
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), channel);
                volts = (float)(raw * AdcStep * 1200d / 200d);
                if (volts > 0.1)
                {
                    offPins[i] = label + "OFF Fail";
                    sOffPins[i] = "S" + offPins[i];
                }
            }
            // Both supply relays are released before the force path, which then sets its own
            // supply relay per socket again.
            RelaySetting(device, sockets, 53, 1);
            RelaySetting(device, sockets, 54, 1);

            // Force path, low level
            target = 3.6f;
            if (first) VHH1Set_SR(device, target, ALL200G); else VHH2Set_SR(device, target, ALL200G);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                byte socket = (byte)(1 << i);
                // Unlike the sense low stage, relay 52 is not set to 0 here, and there is no retry
                // on a miss.
                if (first) RelaySetting(device, socket, 53, 0); else RelaySetting(device, socket, 54, 0);
                if (first) FVHH_Switch_SR(device, socket, 0); else FVHH_Switch_SR(device, 0, socket);
                Thread.Sleep(200);
                raw = Get_PIC16F689_ADC(device, socket, channel);
                volts = (float)(raw * AdcStep * 1200d / 200d);
                if (OutOfRange(volts, target))
                {
                    lowPins[i] = label + "LOW Fail";
                    fLowPins[i] = "F" + lowPins[i];
                }
                if (first) FVHH1_LVHI[i] = volts; else FVHH2_LVHI[i] = volts;
            }

            // Force path, high level
            RelaySetting(device, sockets, 52, 1);
            target = 12.5f;
            if (first)
            {
                VHH1Set_SR(device, target, ALL200G);
                FVHH_Switch_SR(device, sockets, 0);
            }
            else
            {
                VHH2Set_SR(device, target, ALL200G);
                FVHH_Switch_SR(device, 0, sockets);
            }
            Thread.Sleep(200);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(50);
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), channel);
                volts = (float)(raw * AdcStep * 1200d / 200d);
                if (OutOfRange(volts, target))
                {
                    hiPins[i] = label + "HI Fail";
                    fHiPins[i] = "F" + hiPins[i];
                }
                if (first) FVHH1_HVLI[i] = volts; else FVHH2_HVLI[i] = volts;
            }

            // Force path, off
            FVHH_Switch_SR(device, 0, 0);
            // The force path off stage zeroes the setpoint with the two-argument overload and
            // waits 1000 ms before checking against 0.1 V.
            if (first) VHH1Set_SR(device, 0f); else VHH2Set_SR(device, 0f);
            Thread.Sleep(1000);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(50);
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), channel);
                volts = (float)(raw * AdcStep * 1200d / 200d);
                if (volts > 0.1)
                {
                    offPins[i] = label + "OFF Fail";
                    fOffPins[i] = "F" + offPins[i];
                }
            }
            RelaySetting(device, sockets, 53, 1);
            RelaySetting(device, sockets, 54, 1);
        }

        /// <summary>
        /// Tests VPP1 when Set_VPP is 23 and VPP2 otherwise, using ADC channel 6 or 2. The same
        /// VPPSet_SR setpoint feeds both. Readings are scaled by 1250/100 = 12.5. For example, 720
        /// counts gives about 21.97 V, which passes the 22 V window of 20.9..23.1. Each result
        /// string is written as Pass or Fail directly, with no earlier Pass step.
        /// </summary>
        private void Check_VPP(int device, byte sockets, byte Set_VPP)
        {
            bool first = Set_VPP == 23;
            byte channel = first ? (byte)6 : (byte)2;
            ushort raw;
            float volts, target;
            string label;
            string[] hiPins, lowPins, offPins;

            if (first)
            {
                offPins = Volt_VPP1_OFF_Pin;
                lowPins = Volt_VPP1_LOW_Pin;
                hiPins = Volt_VPP1_HI_Pin;
                label = "VPP1 ";
            }
            else
            {
                offPins = Volt_VPP2_OFF_Pin;
                lowPins = Volt_VPP2_LOW_Pin;
                hiPins = Volt_VPP2_HI_Pin;
                label = "VPP2 ";
            }

            // Low level
            target = 12f;
            VPPSet_SR(device, target);
            if (first)
            {
                // Relay 36 (VPP1) or 32 (VPP2) and the force switch are set for the whole mask at
                // once. Each socket is then read in turn after waiting L3.
                RelaySetting(device, sockets, 36, 0);
                FVPP_Switch_SR(device, sockets, 0);
            }
            else
            {
                RelaySetting(device, sockets, 32, 0);
                FVPP_Switch_SR(device, 0, sockets);
            }
            Thread.Sleep(200);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(L3);
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), channel);
                volts = (float)(raw * AdcStep * 1250d / 100d);
                lowPins[i] = label + (OutOfRange(volts, target) ? "LOW Fail" : "LOW Pass");
                if (first) FVPP1_LVHI[i] = volts; else FVPP2_LVHI[i] = volts;
            }

            // High level
            target = 22f;
            VPPSet_SR(device, target);
            Thread.Sleep(200);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(L3);
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), channel);
                volts = (float)(raw * AdcStep * 1250d / 100d);
                hiPins[i] = label + (OutOfRange(volts, target) ? "HI Fail" : "HI Pass");
                if (first) FVPP1_HVLI[i] = volts; else FVPP2_HVLI[i] = volts;
            }

            // Off
            FVPP_Switch_SR(device, 0, 0);
            VPPSet_SR(device, 0f);
            Thread.Sleep(1000);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(50);
                raw = Get_PIC16F689_ADC(device, (byte)(1 << i), channel);
                volts = (float)(raw * AdcStep * 1250d / 100d);
                offPins[i] = label + (volts > 0.1 ? "OFF Fail" : "OFF Pass");
            }
            // Both VPP relays are released, whichever one was set.
            RelaySetting(device, sockets, 36, 1);
            RelaySetting(device, sockets, 32, 1);
        }

        /// <summary>
        /// Drives Sx17 to 0 and then to 1, reading measurement code 182 per socket after each. It
        /// expects exactly 65518 and then 65297. Any other value, including the 0 that
        /// Get_PIC16F689_ADC returns on a failed read, clears Sx17IO[i] and sets bit 16 (65536) of
        /// UHDIO[i]. The method never sets Sx17IO to true, so passing sockets keep whatever value
        /// the array already held.
        /// </summary>
        private void Check_Sx17(int device, byte sockets)
        {
            ushort value;

            Set_Sx17(device, 0);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(L3);
                value = Get_PIC16F689_ADC(device, (byte)(1 << i), 182);
                if (value != 65518)
                {
                    Sx17IO[i] = false;
                    UHDIO[i] |= 65536ul;
                }
            }

            Set_Sx17(device, 1);
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                Thread.Sleep(L3);
                value = Get_PIC16F689_ADC(device, (byte)(1 << i), 182);
                if (value != 65297)
                {
                    Sx17IO[i] = false;
                    UHDIO[i] |= 65536ul;
                }
            }
        }

        /// <summary>
        /// Powers VCP1 at 1.8 V through the force switch of one socket at a time and reads a single
        /// byte value from reply[1]. The value is scaled by 2.5/256, so 0..255 covers 0..about 2.49
        /// V. A reading strictly between 1.6 and 2.25 V passes. For example, 200 gives 1.953 V and
        /// passes.
        /// </summary>
        private void Check_GNDA(int device, byte sockets)
        {
            ushort raw;
            float volts;
            float fullScale = 2.5f;
            byte[] reply = new byte[12];
            byte[] command = new byte[12];

            // Command 18 with parameter 0 is sent before the loop and with parameter 1 after it,
            // bracketing all socket measurements.
            FillCommand(command, 18, 0, 0, 254);
            USB_Transfer(device, command, ref reply);
            VCP1Set_SR(device, 1.8f, ALL200G);
            Thread.Sleep(500);

            for (int i = 0; i < 8; i++)
            {
                if ((sockets & 1 << i) == 0) continue;
                FVCC_Switch_SR(device, (byte)(1 << i), 0);

                // Command 24 with parameter 1 is sent with flag 253 and followed by a 500 ms
                // settle. It is undone with parameter 0 after the reading, and the force switch is
                // opened before the next socket.
                FillCommand(command, 24, 1, 0, 253);
                USB_Transfer(device, command, ref reply);
                Thread.Sleep(500);

                FillCommand(command, 27, 7, 0, 254);
                USB_Transfer(device, command, ref reply);

                FillCommand(command, 133, 0, 0, 254);
                USB_Transfer(device, command, ref reply);
                raw = reply[1];
                volts = raw * (fullScale / 256f);
                if (volts < 2.25f && volts > 1.6f) GNDA_Pin[i] = "GNDA Pass"; else GNDA_Pin[i] = "GNDA Fail";

                FillCommand(command, 24, 0, 0, 253);
                USB_Transfer(device, command, ref reply);
                FVCC_Switch_SR(device, 0, 0);
            }

            // Zeroes VCP1 before the final command 18 so the supply is off when the bracket
            // closes.
            VCP1Set_SR(device, 0f, ALL200G);
            FillCommand(command, 18, 1, 0, 254);
            USB_Transfer(device, command, ref reply);
        }
    }
}
