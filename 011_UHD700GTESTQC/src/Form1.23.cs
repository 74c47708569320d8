/*
 * Runs hardware checks on up to eight sockets through USB_Transfer, where each exchange is a
 * 12-byte command packet answered by a 12-byte reply. The voltage checks switch a supply with a
 * command and wait. They then read each selected socket through Get_PIC16F689_ADC, and in one case
 * also the board's own 12-bit readback, and write a pass or fail string per socket into shared
 * arrays. Each later stage re-tests only sockets whose string still equals the pass text. The port
 * checks set up IO with Set_TTL, select sockets with command 0x07, drive byte patterns and read
 * them back with Get_PortDB, clearing Port flags or setting bits in UHDIO on a mismatch. Every
 * method is synchronous and paces the hardware with Thread.Sleep.
 */
using System;
using System.Windows.Forms;



namespace UHD_700G_TEST_QC
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Tests SxGND on each socket whose bit is set in sockets, in two stages: first with the
        /// level commanded to about 1.5 V, where both readings must lie in 1.4..1.6 V, then
        /// switched off, where both must be at most 0.1 V. Results go to SxGND_Pin[i], and each
        /// reading overwrites the shared Value field. Bit i selects socket i, so 0x05 tests sockets
        /// 0 and 2.
        /// </summary>
        private void Check_SxGND(int device, Byte sockets)
        {
            UInt16 ADC;
            float Voltage;
            float Value_Voltage;
            byte[] DataIn = new byte[12];
            // Both buffers are 12 bytes, the packet size of every transfer here; DataOut is
            // reused, and all twelve bytes are rewritten before each send.
            byte[] DataOut = new byte[12];

            // Volts per count of a Get_PIC16F689_ADC reading: 2.5 V over 1024 steps, about 0.00244
            // V. The note below gives 635 counts, and 635 * 2.5 / 1024 = 1.550 V.
            double Vol_Count = 2.5 / 1024;

            //初始化
            DataOut[0] = 0x05;
            // Command 0x05 with 0xDD opens the sequence; the matching 0x05 with 0xEE is sent
            // before the 0 V stage. The reply left in DataIn is not inspected.
            DataOut[1] = 0xDD;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            // Byte 6 is 0xFE in every packet of the voltage checks here. Set_TTL and the IO init
            // use 0xFD, Get_PortDB uses 0xFC and the 0x07 socket select uses 0xFF, so the marker
            // follows the group a command belongs to.
            DataOut[6] = 0xFE;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;


            USB_Transfer(device, DataOut, ref DataIn); // Buffer Clear

            //SxGND改為1.5V
            DataOut[0] = 0x11;
            // Command 0x11 with 0x4D sets the SxGND level used in the first stage, and 0x11 with
            // 0x00 turns it back off later. Check_SxGND_ sends the same byte, since 77 is 0x4D.
            DataOut[1] = 0x4D;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFE;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;


            USB_Transfer(device, DataOut, ref DataIn);
            // Gives the level 100 ms to settle before any socket is measured.
            System.Threading.Thread.Sleep(100);



            //電壓約1.5V,ADC為Bit:635;Voltage:1.55
            for (int i = 0; i < 8; i++)
            {
                // Only sockets with their bit set are measured; SxGND_Pin entries of other sockets
                // keep whatever they held before the call.
                if ((sockets & (1 << i)) != 0)
                {
                    // L3 is the per-socket delay used by every check in this file before each ADC
                    // reading.
                    System.Threading.Thread.Sleep(L3);

                    // Reads channel 9 of the socket chosen by its one-hot mask (socket 3 gives
                    // 0x08) into the shared Value field.
                    Value = Get_PIC16F689_ADC(device, (Byte)(1 << i), 9); // 9100531 3130橋MCU-U5

                    // Converts the counts to volts with Vol_Count; 620 counts give 620 * 2.5 /
                    // 1024 = 1.514 V.
                    Value_Voltage = (float)(Value * Vol_Count);

                    System.Threading.Thread.Sleep(50);


                    // The board readback is grouped in socket pairs: 0-1 use command 0x14, 2-3 use
                    // 0x15, 4-5 use 0x16 and 6-7 use 0x17. Since i runs 0..7, one branch always
                    // applies, and byte 0 is never left over from the previous packet.
                    if ((i == 0) || (i == 1)) DataOut[0] = 0x14;
                    else if ((i == 2) || (i == 3)) DataOut[0] = 0x15;
                    else if ((i == 4) || (i == 5)) DataOut[0] = 0x16;
                    else if ((i == 6) || (i == 7)) DataOut[0] = 0x17;

                    DataOut[1] = 0x00;
                    DataOut[2] = 0x00;
                    DataOut[3] = 0x00;
                    DataOut[4] = 0x00;
                    DataOut[5] = 0x00;

                    DataOut[6] = 0xFE;
                    DataOut[7] = 0x00;

                    DataOut[8] = 0x00;
                    DataOut[9] = 0x00;
                    DataOut[10] = 0x00;
                    DataOut[11] = 0x00;


                    // The pair command is sent twice, then after the 50 ms wait command 0x84 is
                    // sent, and its reply supplies the samples decoded below.
                    USB_Transfer(device, DataOut, ref DataIn); // Buffer Clear
                    USB_Transfer(device, DataOut, ref DataIn); // Buffer Clear

                    System.Threading.Thread.Sleep(50);

                    // Command 0x84 returns the samples in DataIn. The code takes bytes 1-2 for
                    // sockets 0-3 and bytes 3-4 for sockets 4-7.
                    DataOut[0] = 0x84;
                    DataOut[1] = 0x00;
                    DataOut[2] = 0x00;
                    DataOut[3] = 0x00;
                    DataOut[4] = 0x00;
                    DataOut[5] = 0x00;

                    DataOut[6] = 0xFE;
                    DataOut[7] = 0x00;

                    DataOut[8] = 0x00;
                    DataOut[9] = 0x00;
                    DataOut[10] = 0x00;
                    DataOut[11] = 0x00;

                    USB_Transfer(device, DataOut, ref DataIn);

                    if (i < 4)
                    {
                        // Builds a 12-bit value from the low byte in DataIn[1] and the low nibble
                        // of DataIn[2]. For 0xCD and 0x04 that is 0x4CD = 1229 counts, and 1229 *
                        // 5 / 4096 = 1.500 V.
                        ADC = (ushort)(((DataIn[2] & 0x0f) << 8) | (DataIn[1]));
                        Voltage = (float)(ADC * 5 / 4096f);			//5/4096=0.00122070
                    }
                    else
                    {
                        // Same 12-bit layout, taken from DataIn[3] (low byte) and the low nibble
                        // of DataIn[4].
                        ADC = (ushort)(((DataIn[4] & 0x0f) << 8) | (DataIn[3]));
                        Voltage = (float)(ADC * 5 / 4096f);
                    }


                    // Pass needs both readings inside 1.4..1.6 V. The 635-count example gives
                    // 1.550 V and passes, while 660 counts give 1.611 V and fail. The exact fail
                    // text matters, because the 0 V stage re-tests only entries equal to "SGND
                    // Pass".
                    if ((Value_Voltage > 1.6) || (Value_Voltage < 1.4) || (Voltage > 1.6) || (Voltage < 1.4))
                    {
                        //SxGND={1, 3, 5, 8}, Fail=1.5V
                        SxGND_Pin[i] = "SGND 1V5 Fail";
                    }
                    else
                        SxGND_Pin[i] = "SGND Pass";
                }
            }



            // Command 0x11 with 0x00 switches the SxGND level back off before the 0 V stage.
            DataOut[0] = 0x11;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFE;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);


            // Closes the sequence opened by 0x05 with 0xDD, then waits 100 ms so the level has
            // fallen before measuring.
            DataOut[0] = 0x05;
            DataOut[1] = 0xEE;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFE;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn); // Buffer Clear
            System.Threading.Thread.Sleep(100);


            for (int i = 0; i < 8; i++)
            {
                // Sockets that failed at 1.5 V keep their "SGND 1V5 Fail" text and are skipped, so
                // this stage never overwrites a first-stage failure.
                if (((sockets & (1 << i)) != 0) && (SxGND_Pin[i] == "SGND Pass"))
                {
                    System.Threading.Thread.Sleep(L3);

                    // Takes the same two readings as the 1.5 V stage: channel 9 through
                    // Get_PIC16F689_ADC, and the pair readback through 0x14..0x17 and 0x84.
                    Value = Get_PIC16F689_ADC(device, (Byte)(1 << i), 9); // 9100531 3130橋MCU-U5

                    Value_Voltage = (float)(Value * Vol_Count);

                    System.Threading.Thread.Sleep(50);

                    if ((i == 0) || (i == 1)) DataOut[0] = 0x14;
                    else if ((i == 2) || (i == 3)) DataOut[0] = 0x15;
                    else if ((i == 4) || (i == 5)) DataOut[0] = 0x16;
                    else if ((i == 6) || (i == 7)) DataOut[0] = 0x17;

                    DataOut[1] = 0x00;
                    DataOut[2] = 0x00;
                    DataOut[3] = 0x00;
                    DataOut[4] = 0x00;
                    DataOut[5] = 0x00;

                    DataOut[6] = 0xFE;
                    DataOut[7] = 0x00;

                    DataOut[8] = 0x00;
                    DataOut[9] = 0x00;
                    DataOut[10] = 0x00;
                    DataOut[11] = 0x00;

                    USB_Transfer(device, DataOut, ref DataIn); // Buffer Clear
                    USB_Transfer(device, DataOut, ref DataIn); // Buffer Clear

                    System.Threading.Thread.Sleep(50);

                    DataOut[0] = 0x84;
                    DataOut[1] = 0x00;
                    DataOut[2] = 0x00;
                    DataOut[3] = 0x00;
                    DataOut[4] = 0x00;
                    DataOut[5] = 0x00;

                    DataOut[6] = 0xFE;
                    DataOut[7] = 0x00;

                    DataOut[8] = 0x00;
                    DataOut[9] = 0x00;
                    DataOut[10] = 0x00;
                    DataOut[11] = 0x00;

                    USB_Transfer(device, DataOut, ref DataIn);

                    if (i < 4)
                    {
                        ADC = (ushort)(((DataIn[2] & 0x0f) << 8) | (DataIn[1]));
                        Voltage = (float)(ADC * 5 / 4096f);			//5/4096=0.00122070
                    }
                    else
                    {
                        ADC = (ushort)(((DataIn[4] & 0x0f) << 8) | (DataIn[3]));
                        Voltage = (float)(ADC * 5 / 4096f);
                    }


                    // Only an upper bound is checked, and either reading above 0.1 V fails. On
                    // channel 9, 40 counts give 0.098 V and pass, while 41 counts give 0.1001 V
                    // and fail.
                    if ((Value_Voltage > 0.1) || (Voltage > 0.1))
                    {
                        //SxGND= {1, 3, 5, 8},Fail=0V
                        SxGND_Pin[i] = "SGND Fail";
                    }
                    else
                        SxGND_Pin[i] = "SGND Pass";
                }
            }
        }


        /// <summary>
        /// Variant of Check_SxGND that reads only channel 9 through Get_PIC16F689_ADC, without the
        /// board readback, using the same commands, delays, limits and pass strings.
        /// </summary>
        private void Check_SxGND_(int device, Byte sockets)
        {
            // The initial 77 is sent through (byte)ADC as the 1.5 V argument, equal to the 0x4D
            // used by Check_SxGND. The variable is then reused for each reading.
            UInt16 ADC = 77;
            float Voltage;
            byte[] DataIn = new byte[12];
            byte[] DataOut = new byte[12];

            double Vol_Count = 2.5 / 1024;

            //初始化
            DataOut[0] = 0x05;
            DataOut[1] = 0xDD;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFE;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;


            USB_Transfer(device, DataOut, ref DataIn); // Buffer Clear

            //SxGND改為1.5V
            DataOut[0] = 0x11;
            DataOut[1] = (byte)ADC;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFE;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;


            // The 100 ms wait after the level change comes before the first socket is read.
            USB_Transfer(device, DataOut, ref DataIn);
            System.Threading.Thread.Sleep(100);


            //電壓約1.5V,ADC為Bit:635;Voltage:1.55
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & (1 << i)) != 0)
                {
                    System.Threading.Thread.Sleep(L3);

                    // Keeps the reading in the local ADC instead of the shared Value field, so
                    // this variant leaves Value untouched.
                    ADC = Get_PIC16F689_ADC(device, (Byte)(1 << i), 9); // 9100531 3130橋MCU-U5

                    Voltage = (float)(ADC * Vol_Count);

                    // Same 1.4..1.6 V window as Check_SxGND, applied to this single reading.
                    if ((Voltage > 1.6) || (Voltage < 1.4))
                    {
                        //SxGND={1, 3, 5, 8}, Fail=1.5V
                        SxGND_Pin[i] = "SGND 1V5 Fail";
                    }
                    else
                        SxGND_Pin[i] = "SGND Pass";
                }
            }


            // Turns the level off with 0x11 and 0x00, then closes with 0x05 and 0xEE and waits 100
            // ms, in the same order as Check_SxGND.
            DataOut[0] = 0x11;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFE;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);


            DataOut[0] = 0x05;
            DataOut[1] = 0xEE;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFE;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn); // Buffer Clear
            System.Threading.Thread.Sleep(100);


            for (int i = 0; i < 8; i++)
            {
                // Re-tests only sockets still at "SGND Pass", so a 1.5 V failure is kept.
                if (((sockets & (1 << i)) != 0) && (SxGND_Pin[i] == "SGND Pass"))
                {
                    System.Threading.Thread.Sleep(L3);

                    ADC = Get_PIC16F689_ADC(device, (Byte)(1 << i), 9); // 9100531 3130橋MCU-U5

                    Voltage = (float)(ADC * Vol_Count);

                    // Above 0.1 V fails; 41 counts or more on channel 9 exceed it.
                    if (Voltage > 0.1)
                    {
                        //SxGND= {1, 3, 5, 8},Fail=0V
                        SxGND_Pin[i] = "SGND Fail";
                    }
                    else
                        SxGND_Pin[i] = "SGND Pass";
                }
            }
        }


        /// <summary>
        /// Checks TVIO of each selected socket first at 0 V, then at about 3.0 V after command 0x09
        /// with 0x9A, writing TVIO_Pin[i]. No command precedes the first loop, so the 0 V stage
        /// measures the output as it stands when the method is entered.
        /// </summary>
        private void Check_TVIO(int device, Byte sockets)
        {
            UInt16 ADC = 0;
            float TVIO_Voltage;
            Byte[] DataIn = new byte[12];
            Byte[] DataOut = new byte[12];

            double Vol_Count = 2.5 / 1024;

            //TVIO=0V
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & (1 << i)) != 0)
                {
                    System.Threading.Thread.Sleep(L3);

                    //External add 0.1㎌ => socket5
                    ADC = Get_PIC16F689_ADC(device, (Byte)(1 << i), 5); //MCU->U3

                    // Converts channel 5 counts with Vol_Count, then multiplies by 131/56 (about
                    // 2.339). For example, 550 counts give 550 * 2.5 / 1024 * 131 / 56 = 3.141 V.
                    TVIO_Voltage = (float)(ADC * Vol_Count * 131 / 56);


                    // PACKID 0x6C allows up to 0.15 V at 0 V, and any other PACKID allows only 0.1
                    // V. Both branches use the same fail text.
                    if (PACKID == 0x6C)//UHD-2015R1 由UHD2內測試原理我判斷，跟0.1㎌這個無關。
                    {
                        //外部VIO實際測量得到為2.5 =>轉為TVIO=0,電壓應<=0.15V
                        if (TVIO_Voltage > 0.15)
                        {
                            TVIO_Pin[i] = "TVIO 0V Fail";
                        }
                        else
                            TVIO_Pin[i] = "TVIO Pass";
                    }
                    else
                    {
                        //由Adc轉換為Digit,如果大於0.1VDC=>Fail				    
                        if (TVIO_Voltage > 0.1)
                        {
                            TVIO_Pin[i] = "TVIO 0V Fail";
                        }
                        else
                            TVIO_Pin[i] = "TVIO Pass";
                    }
                }
            }


            //port5 -> 0x9a, port4 -> 0x9c
            ADC = (ushort)(0x9a);
            // Command 0x09 with argument 0x9A raises TVIO for the second stage, and the 100 ms
            // wait lets it settle.
            DataOut[0] = 0x09;
            DataOut[1] = (byte)ADC;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFE;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;


            USB_Transfer(device, DataOut, ref DataIn);
            System.Threading.Thread.Sleep(100);


            //TVIO改為3.0V
            for (int i = 0; i < 8; i++)
            {
                // Only sockets that passed at 0 V are measured again, so a 0 V failure stays
                // recorded as "TVIO 0V Fail".
                if (((sockets & (1 << i)) != 0) && (TVIO_Pin[i] == "TVIO Pass"))
                {
                    System.Threading.Thread.Sleep(L3);

                    //External add 0.1㎌ => socket5
                    ADC = Get_PIC16F689_ADC(device, (Byte)(1 << i), 5); //MCU->U3

                    TVIO_Voltage = (float)(ADC * Vol_Count * 131 / 56);

                    // The 2.8..3.2 V window, after the 131/56 scaling, passes 491 to 560 counts.
                    // 490 counts give 2.798 V and 561 give 3.204 V, and both fail.
                    if ((TVIO_Voltage > 3.2) || (TVIO_Voltage < 2.8))
                    {
                        TVIO_Pin[i] = "TVIO Fail";
                    }
                    else
                        TVIO_Pin[i] = "TVIO Pass";
                }
            }
        }



        /// <summary>
        /// Checks FVIO of each selected socket at 2 V, 3 V and 0 V, writing FVIO_Pin[i]. Each later
        /// stage re-tests only sockets still at "FVIO Pass", so the text of the first failing stage
        /// is what remains.
        /// </summary>
        private void Check_FVIO(int device, Byte sockets)
        {
            UInt16 ADC, ADC1, ADC2, ADC3, ADC4, ADC5;
            float FVIO_value;
            Byte[] DataIn = new byte[12];
            Byte[] DataOut = new byte[12];

            double Vol_Count = 2.5 / 1024;



            // FVIO2V sets the first level, and the 100 ms wait lets it settle before the first
            // reading.
            FVIO2V(device);

            System.Threading.Thread.Sleep(100);


            //FVIO=2.0V
            for (int i = 0; i < 8; i++)
            {
                if ((sockets & (1 << i)) != 0)
                {
                    System.Threading.Thread.Sleep(L3);

                    // Reads channel 7. This stage compares the unscaled Vol_Count voltage against
                    // 1.85..2.10 V, so 758 to 860 counts pass.
                    ADC = Get_PIC16F689_ADC(device, (Byte)(1 << i), 7); // MCU-U2
                    FVIO_value = (float)(ADC * Vol_Count);

                    //由Adc轉換為Digit,2V
                    if ((FVIO_value > 2.10) || (FVIO_value < 1.85))
                    {
                        FVIO_Pin[i] = "FVIO 2V Fail";
                    }
                    else FVIO_Pin[i] = "FVIO Pass";
                }
            }

            // FVIO3V raises the level, then RelaySetting is called with 0x37 and 0 for the same
            // sockets mask. The 50 ms wait follows the relay change.
            FVIO3V(device);

            //FVIO= 3.0V, (2.8V~3.2V)
            RelaySetting(device, sockets, 0x37, 0);

            System.Threading.Thread.Sleep(50);

            for (int i = 0; i < 8; i++)
            {
                if (((sockets & (1 << i)) != 0) && (FVIO_Pin[i] == "FVIO Pass"))
                {
                    System.Threading.Thread.Sleep(L3);

                    // Five back-to-back readings are averaged. The sum is computed as int, so it
                    // cannot overflow, and the division truncates: 524, 525, 526, 525 and 527 sum
                    // to 2627, giving 525.
                    ADC1 = Get_PIC16F689_ADC(device, (Byte)(1 << i), 7);
                    ADC2 = Get_PIC16F689_ADC(device, (Byte)(1 << i), 7);
                    ADC3 = Get_PIC16F689_ADC(device, (Byte)(1 << i), 7);
                    ADC4 = Get_PIC16F689_ADC(device, (Byte)(1 << i), 7);
                    ADC5 = Get_PIC16F689_ADC(device, (Byte)(1 << i), 7);
                    ADC = (UInt16)((ADC1 + ADC2 + ADC3 + ADC4 + ADC5) / 5);  // 7100752  3133橋MCU-U6
                    // This stage scales by 131.18/56.18 (about 2.335); 525 counts give 525 * 2.5 /
                    // 1024 * 131.18 / 56.18 = 2.993 V, inside 2.8..3.2.
                    FVIO_value = (float)(ADC * Vol_Count * 131.18 / 56.18);

                    //由Adc轉換為Digit,3V
                    if ((FVIO_value > 3.2) || (FVIO_value < 2.8))
                    {
                        FVIO_Pin[i] = "FVIO 3V Fail";
                    }
                    else FVIO_Pin[i] = "FVIO Pass";
                }
            }

            // FVIO_OFF and RelaySetting with 0x37 and 1 come before the 0 V stage. No extra wait
            // follows them, only the per-socket L3 delay.
            FVIO_OFF(device);

            RelaySetting(device, sockets, 0x37, 1);



            //FVIO=0V
            for (int i = 0; i < 8; i++)
            {
                if (((sockets & (1 << i)) != 0) && (FVIO_Pin[i] == "FVIO Pass"))
                {
                    System.Threading.Thread.Sleep(L3);
                    ADC = Get_PIC16F689_ADC(device, (Byte)(1 << i), 7);  // 7100752 3133橋MCU-U6

                    // The 0 V stage uses the unscaled voltage, so 40 counts (0.098 V) pass and 41
                    // counts (0.1001 V) fail.
                    FVIO_value = (float)(ADC * Vol_Count);

                    //由Adc轉換為Digit,0V
                    if (FVIO_value > 0.10)
                    {
                        FVIO_Pin[i] = "FVIO 0V Fail";
                    }
                    else FVIO_Pin[i] = "FVIO Pass";
                }
            }
        }



        /// <summary>
        /// Sends command CMD with TTL repeated in bytes 1 to 3 and 0xFD in byte 6, and discards the
        /// reply. The port checks call it with 0x06 and 0x07 for the OE settings noted there, and
        /// with 0x0B or 0x0C to drive a pattern.
        /// </summary>
        private void Set_TTL(int device, Byte CMD, Byte TTL)
        {

            byte[] DataIn = new byte[12];
            byte[] DataOut = new byte[12];

            DataOut[0] = CMD;
            DataOut[1] = TTL;
            DataOut[2] = TTL;
            DataOut[3] = TTL;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);
        }


        /// <summary>
        /// Sends the port selector Get_Port with 0xFC in byte 6. The reply is handed back by
        /// replacing the caller's array with a fresh 12-byte buffer, so the array the caller passed
        /// in is not written. Callers take the port value from index 1.
        /// </summary>
        private void Get_PortDB(int device, Byte Get_Port, ref Byte[] ReturnDB)
        {
            Byte[] DataIn = new byte[12];
            Byte[] DataOut = new byte[12];

            DataOut[0] = Get_Port;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFC;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;


            USB_Transfer(device, DataOut, ref DataIn);
            ReturnDB = DataIn;
        }


        /// <summary>
        /// Loopback test of ports 1 to 3 for each socket set in sockets. After IO setup, each
        /// socket is selected alone and the patterns 0xAA, 0x55, 0xF0 and 0x0F are driven with
        /// Set_TTL 0x0B, then read back from ports 0x06, 0x0A and 0x0B. A mismatch clears Port1[i],
        /// Port2[i] or Port3[i]. Entries are never set true here, so they keep their incoming value
        /// unless a read differs.
        /// </summary>
        private void Check_Port123(int device, Byte sockets)
        {
            byte[] DataIn = new byte[12];
            byte[] DataOut = new byte[12];
            byte DATA = 0xAA;



            // TVIO2V and VIO3V3 come first; Check_Port456, Check_Port4 and Check_Port5 use the
            // opposite pair, TVIO3V3 and VIO2V.
            TVIO2V(device);
            VIO3V3(device);

            //FVIO IO初始化
            DataOut[0] = 0x12;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            // Command 0x12, then 0x11 with 0x07, sets up the IO for ports 1 to 3; the port 4 to 6
            // checks send 0x11 with 0x08 instead.
            USB_Transfer(device, DataOut, ref DataIn);

            DataOut[0] = 0x11;
            DataOut[1] = 0x07;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);


            //OE=0(Active), return OFF
            Set_TTL(device, 0x06, 0x00);

            //OE=1(Inactive), return floating
            Set_TTL(device, 0x07, 0xFF);



            for (int i = 0; i < 8; i++)
            {
                if ((sockets & (1 << i)) != 0)
                {
                    // Command 0x07 with one socket bit selects that socket alone. Here sockets &
                    // (1 << i) equals 1 << i, because the bit was just tested.
                    DataOut[0] = 0x07;
                    DataOut[1] = (byte)(sockets & (1 << i));
                    DataOut[2] = 0x00;
                    DataOut[3] = 0x00;
                    DataOut[4] = 0x00;
                    DataOut[5] = 0x00;

                    DataOut[6] = 0xFF;
                    DataOut[7] = 0x00;

                    DataOut[8] = 0x00;
                    DataOut[9] = 0x00;
                    DataOut[10] = 0x00;
                    DataOut[11] = 0x00;

                    USB_Transfer(device, DataOut, ref DataIn);

                    // Together the four patterns drive each bit both high and low: 0xAA and 0x55
                    // put neighbouring bits at opposite levels, and 0xF0 and 0x0F split the
                    // nibbles. Every port is read after each pattern, so one wrong bit in any of
                    // them clears that port's flag.
                    DATA = 0xAA;
                    Set_TTL(device, 0x0B, DATA);

                    Get_PortDB(device, 0x06, ref DataIn);
                    if (DataIn[1] != DATA)
                        Port1[i] = false;

                    Get_PortDB(device, 0x0A, ref DataIn);
                    if (DataIn[1] != DATA)
                        Port2[i] = false;

                    Get_PortDB(device, 0x0B, ref DataIn);
                    if (DataIn[1] != DATA) Port3[i] = false;

                    DATA = 0x55;
                    Set_TTL(device, 0x0B, DATA);

                    Get_PortDB(device, 0x06, ref DataIn);
                    if (DataIn[1] != DATA)
                        Port1[i] = false;

                    Get_PortDB(device, 0x0A, ref DataIn);
                    if (DataIn[1] != DATA) Port2[i] = false;

                    Get_PortDB(device, 0x0B, ref DataIn);
                    if (DataIn[1] != DATA) Port3[i] = false;

                    DATA = 0xF0;

                    Set_TTL(device, 0x0B, DATA);

                    Get_PortDB(device, 0x06, ref DataIn);
                    if (DataIn[1] != DATA)
                        Port1[i] = false;

                    Get_PortDB(device, 0x0A, ref DataIn);
                    if (DataIn[1] != DATA) Port2[i] = false;

                    Get_PortDB(device, 0x0B, ref DataIn);
                    if (DataIn[1] != DATA) Port3[i] = false;

                    DATA = 0x0F;

                    Set_TTL(device, 0x0B, DATA);

                    Get_PortDB(device, 0x06, ref DataIn);
                    if (DataIn[1] != DATA)
                        Port1[i] = false;

                    Get_PortDB(device, 0x0A, ref DataIn);
                    if (DataIn[1] != DATA) Port2[i] = false;

                    Get_PortDB(device, 0x0B, ref DataIn);
                    if (DataIn[1] != DATA) Port3[i] = false;

                }
            }

            // After the loop, command 0x07 is sent with the whole sockets mask, so all tested
            // sockets are selected together.
            DataOut[0] = 0x07;
            DataOut[1] = sockets;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);
        }


        /// <summary>
        /// Same loopback as Check_Port123, for ports 4 to 6: patterns are driven with Set_TTL 0x0C
        /// and read from ports 0x03, 0x04 and 0x05 into Port4, Port5 and Port6.
        /// </summary>
        private void Check_Port456(int device, Byte sockets)
        {
            byte[] DataIn = new byte[12];
            byte[] DataOut = new byte[12];
            byte DATA = 0xAA;



            TVIO3V3(device);
            VIO2V(device);

            //FVIO IO初始化
            DataOut[0] = 0x12;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            // Argument 0x08 here, against 0x07 in the port 1 to 3 checks. The Set_TTL calls that
            // follow also reverse the port 1 to 3 settings: command 0x06 gets the Fail field and
            // 0x07 gets 0x00.
            DataOut[0] = 0x11;
            DataOut[1] = 0x08;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);


            //OE=0(Active), return OFF
            Set_TTL(device, 0x06, Fail);

            //OE=1(Inactive), return floating
            Set_TTL(device, 0x07, 0x00);



            for (int i = 0; i < 8; i++)
            {
                if ((sockets & (1 << i)) != 0)
                {
                    DataOut[0] = 0x07;
                    DataOut[1] = (byte)(sockets & (1 << i));
                    DataOut[2] = 0x00;
                    DataOut[3] = 0x00;
                    DataOut[4] = 0x00;
                    DataOut[5] = 0x00;

                    DataOut[6] = 0xFF;
                    DataOut[7] = 0x00;

                    DataOut[8] = 0x00;
                    DataOut[9] = 0x00;
                    DataOut[10] = 0x00;
                    DataOut[11] = 0x00;

                    USB_Transfer(device, DataOut, ref DataIn);

                    // Same four patterns and per-port reads as Check_Port123; only the drive
                    // command and the port selectors differ.
                    DATA = 0xAA;
                    Set_TTL(device, 0x0C, DATA);

                    Get_PortDB(device, 0x03, ref DataIn);
                    if (DataIn[1] != DATA) Port4[i] = false;

                    Get_PortDB(device, 0x04, ref DataIn);
                    if (DataIn[1] != DATA) Port5[i] = false;

                    Get_PortDB(device, 0x05, ref DataIn);
                    if (DataIn[1] != DATA) Port6[i] = false;

                    DATA = 0x55;
                    Set_TTL(device, 0x0C, DATA);

                    Get_PortDB(device, 0x03, ref DataIn);
                    if (DataIn[1] != DATA) Port4[i] = false;

                    Get_PortDB(device, 0x04, ref DataIn);
                    if (DataIn[1] != DATA) Port5[i] = false;

                    Get_PortDB(device, 0x05, ref DataIn);
                    if (DataIn[1] != DATA) Port6[i] = false;

                    DATA = 0xF0;

                    Set_TTL(device, 0x0C, DATA);

                    Get_PortDB(device, 0x03, ref DataIn);
                    if (DataIn[1] != DATA) Port4[i] = false;

                    Get_PortDB(device, 0x04, ref DataIn);
                    if (DataIn[1] != DATA) Port5[i] = false;

                    Get_PortDB(device, 0x05, ref DataIn);
                    if (DataIn[1] != DATA) Port6[i] = false;

                    DATA = 0x0F;

                    Set_TTL(device, 0x0C, DATA);

                    Get_PortDB(device, 0x03, ref DataIn);
                    if (DataIn[1] != DATA) Port4[i] = false;

                    Get_PortDB(device, 0x04, ref DataIn);
                    if (DataIn[1] != DATA) Port5[i] = false;

                    Get_PortDB(device, 0x05, ref DataIn);
                    if (DataIn[1] != DATA) Port6[i] = false;

                }
            }

            // Reselects all tested sockets together, as at the end of Check_Port123.
            DataOut[0] = 0x07;
            DataOut[1] = sockets;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

        }


        /// <summary>
        /// Walking-bit test of port 1 on the single socket UHD. For each bit i it drives 1 &lt;&lt;
        /// i and then its complement with Set_TTL 0x0B, reading port 0x06 after each. A mismatch
        /// sets bit LinesBit[i] - 1 in UHDIO[UHD]. Bits are only set, never cleared, so UHDIO[UHD]
        /// accumulates across the Check_PortN calls.
        /// </summary>
        private void Check_Port1(int device, int UHD)
        {
            byte[] DataIn = new byte[12];
            byte[] DataOut = new byte[12];
            byte DATA = 0x01;

            int[] LinesBit = { 1, 3, 5, 7, 9, 11, 13, 15 };


            TVIO2V(device);
            VIO3V3(device);

            //FVIO IO初始化
            DataOut[0] = 0x12;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            DataOut[0] = 0x11;
            DataOut[1] = 0x07;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);


            //OE=0(Active), return OFF
            Set_TTL(device, 0x06, 0x00);

            //OE=1(Inactive), return floating
            Set_TTL(device, 0x07, Fail);

            DataOut[0] = 0x07;
            // (Byte)(1 << UHD) keeps only the low eight bits, so UHD from 0 to 7 selects one
            // socket; UHD also indexes UHDIO.
            DataOut[1] = (Byte)(1 << UHD);
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            for (int i = 0; i < 8; i++)
            {
                // Driving a single 1 and then a single 0 checks each bit at both levels against
                // its seven neighbours; for i = 0 the patterns are 0x01 and 0xFE.
                DATA = (Byte)(1 << i);
                Set_TTL(device, 0x0B, DATA);

                Get_PortDB(device, 0x06, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    // The UInt64 cast is needed because line positions reach 50 in Check_Port3,
                    // past the 32 bits of an int. If both patterns fail for one bit, the same bit
                    // is set twice, which changes nothing.
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }

                // ~(1 << i) is an int with all upper bits set, and the (Byte) cast keeps the low
                // eight, giving 0xFB for i = 2.
                DATA = (Byte)(~(1 << i));
                Set_TTL(device, 0x0B, DATA);

                Get_PortDB(device, 0x06, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }


            }

            // Ends by sending command 0x07 with the Fail field, where Check_Port123 sends the
            // sockets mask.
            DataOut[0] = 0x07;
            DataOut[1] = Fail;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);
        }


        private void Check_Port2(int device, int UHD)
        {
            byte[] DataIn = new byte[12];
            byte[] DataOut = new byte[12];
            byte DATA = 0x01;

            int[] LinesBit = { 28, 30, 32, 34, 36, 38, 40, 42 };


            TVIO2V(device);
            VIO3V3(device);

            //FVIO IO初始化
            DataOut[0] = 0x12;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            DataOut[0] = 0x11;
            DataOut[1] = 0x07;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);


            //OE=0(Active), return OFF
            Set_TTL(device, 0x06, 0x00);

            //OE=1(Inactive), return floating
            Set_TTL(device, 0x07, Fail);

            DataOut[0] = 0x07;
            DataOut[1] = (Byte)(1 << UHD);
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            for (int i = 0; i < 8; i++)
            {
                DATA = (Byte)(1 << i);
                Set_TTL(device, 0x0B, DATA);

                Get_PortDB(device, 0x0A, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    // A bit above 31 here, such as 41, still lands correctly only because the
                    // shift is done on UInt64.
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }

                DATA = (Byte)(~(1 << i));
                Set_TTL(device, 0x0B, DATA);

                Get_PortDB(device, 0x0A, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }


            }

            DataOut[0] = 0x07;
            DataOut[1] = Fail;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);
        }


        private void Check_Port3(int device, int UHD)
        {
            byte[] DataIn = new byte[12];
            byte[] DataOut = new byte[12];
            byte DATA = 0x01;

            int[] LinesBit = { 44, 45, 46, 47, 48, 49, 50, 51 };


            TVIO2V(device);
            VIO3V3(device);

            //FVIO IO初始化
            DataOut[0] = 0x12;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            DataOut[0] = 0x11;
            DataOut[1] = 0x07;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);


            //OE=0(Active), return OFF
            Set_TTL(device, 0x06, 0x00);

            //OE=1(Inactive), return floating
            Set_TTL(device, 0x07, Fail);

            DataOut[0] = 0x07;
            DataOut[1] = (Byte)(1 << UHD);
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            for (int i = 0; i < 8; i++)
            {
                DATA = (Byte)(1 << i);
                Set_TTL(device, 0x0B, DATA);

                Get_PortDB(device, 0x0B, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    // Bit 7 sets UHDIO bit 50, the highest position any of these checks uses.
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }

                DATA = (Byte)(~(1 << i));
                Set_TTL(device, 0x0B, DATA);

                Get_PortDB(device, 0x0B, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }


            }

            DataOut[0] = 0x07;
            DataOut[1] = Fail;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);
        }


        private void Check_Port4(int device, int UHD)
        {
            byte[] DataIn = new byte[12];
            byte[] DataOut = new byte[12];
            byte DATA = 0x01;

            int[] LinesBit = { 2, 4, 6, 8, 10, 12, 14, 16 };


            TVIO3V3(device);
            VIO2V(device);

            //FVIO IO初始化
            DataOut[0] = 0x12;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            DataOut[0] = 0x11;
            DataOut[1] = 0x08;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);


            //OE=0(Active), return OFF
            Set_TTL(device, 0x06, Fail);

            //OE=1(Inactive), return floating
            Set_TTL(device, 0x07, 0x00);

            DataOut[0] = 0x07;
            DataOut[1] = (Byte)(1 << UHD);
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            for (int i = 0; i < 8; i++)
            {
                // Patterns go out through command 0x0C, as in Check_Port456, not 0x0B.
                DATA = (Byte)(1 << i);
                Set_TTL(device, 0x0C, DATA);

                Get_PortDB(device, 0x03, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }

                DATA = (Byte)(~(1 << i));
                Set_TTL(device, 0x0C, DATA);

                Get_PortDB(device, 0x03, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }


            }

            DataOut[0] = 0x07;
            DataOut[1] = Fail;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);
        }


        private void Check_Port5(int device, int UHD)
        {
            byte[] DataIn = new byte[12];
            byte[] DataOut = new byte[12];
            byte DATA = 0x01;

            int[] LinesBit = { 25, 27, 29, 31, 33, 35, 37, 39 };


            TVIO3V3(device);
            VIO2V(device);

            //FVIO IO初始化
            DataOut[0] = 0x12;
            DataOut[1] = 0x00;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            DataOut[0] = 0x11;
            DataOut[1] = 0x08;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFD;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);


            //OE=0(Active), return OFF
            Set_TTL(device, 0x06, Fail);

            //OE=1(Inactive), return floating
            Set_TTL(device, 0x07, 0x00);

            DataOut[0] = 0x07;
            DataOut[1] = (Byte)(1 << UHD);
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);

            for (int i = 0; i < 8; i++)
            {
                DATA = (Byte)(1 << i);
                Set_TTL(device, 0x0C, DATA);

                Get_PortDB(device, 0x04, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }

                DATA = (Byte)(~(1 << i));
                Set_TTL(device, 0x0C, DATA);

                Get_PortDB(device, 0x04, ref DataIn);
                if (DataIn[1] != DATA)
                {
                    UHDIO[UHD] = (UHDIO[UHD] | ((UInt64)1 << (LinesBit[i] - 1)));
                }


            }

            // Like the other single-socket checks, ends with command 0x07 carrying the Fail field.
            DataOut[0] = 0x07;
            DataOut[1] = Fail;
            DataOut[2] = 0x00;
            DataOut[3] = 0x00;
            DataOut[4] = 0x00;
            DataOut[5] = 0x00;

            DataOut[6] = 0xFF;
            DataOut[7] = 0x00;

            DataOut[8] = 0x00;
            DataOut[9] = 0x00;
            DataOut[10] = 0x00;
            DataOut[11] = 0x00;

            USB_Transfer(device, DataOut, ref DataIn);
        }
    }
}
