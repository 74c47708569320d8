/*
 * Drives an FPGA test board over USB, one 12-byte command packet at a time through USB_Transfer,
 * from a set of button handlers on the main form. One handler runs an endless memory stress test.
 * Each pass resets the FPGA, writes an 8 MiB counting pattern by DMA in 64 KiB blocks, then reads
 * both SRAM halves back in 32 KiB chunks and checks every 32-bit word. The other handlers send
 * short command chains that select LCUs and then write registers, issue a command or reset DUTs,
 * and each step runs only if the previous one succeeded. The handlers share the form's Fail, L3,
 * L4 and page fields and the Test_Loop_Stop flag, and each disables its own button while it runs.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Globalization;

namespace UHD_700G_TEST_QC
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Repeats a write-then-verify pass until Test_Loop_Stop is set at the end of a pass, a
        /// check fails, or recovery fails. LoopCount seeds both the written pattern and the
        /// expected values, so each pass uses a pattern shifted by one. The No-exception, Abort and
        /// Reset radio buttons decide what happens after a transfer error: with "None" the handler
        /// returns, otherwise USB_Exception is tried and the run goes on if it returns 0.
        /// </summary>
        private void USB_Loop2_btn_Click(object sender, System.EventArgs e)
        {
        	int i,Status;

			// Sized to hold the 32 KiB DMA read payload that is copied out of it after each
			// Command_Read_DMA.
			byte[] DataIn  = new byte[65536] ;
			byte[] DataOut = new byte[12] ;
			uint LoopCount = 1 ; 
			string MyMsg = "";
			byte[] DMA_ReadData = new byte[4194304] ;
			byte[] RAM_ReadData = new byte[32768] ;
			// One DMA write block: 65536 bytes, or 16384 little-endian 32-bit words.
			byte[] DMA_WriteData = new byte[65536] ;
			uint DMA_Data = 0 ;
			// Byte offset of the next write block. It is declared outside the pass loop and is
			// never cleared, so it keeps growing by 8 MiB on every pass.
			ulong DMA_Address = 0 ;
			uint Flash_waddr = 0 ; 
			int RAM_Address = 0;
			int B_Count = 0 ; 
			bool NextLoop = false ;
			// Cleared here and read only at the end of a completed pass. The DoEvents calls in the
			// loop let other UI events run while the loop is active.
			Test_Loop_Stop = false ;

			USB_Loop2_btn.Enabled = false ; USB_None_rbtn.Enabled = false ; USB_Abort_rbtn.Enabled = false ; USB_Reset_rbtn.Enabled = false ;
			
			// Returns the device index used by every transfer below. A value of 4 means no usable
			// device, and the handler exits before any command is sent.
			i = Check_Bank_Select() ;
			if ( i == 4)  //page == 1   USB3, not device selected
				return ;
			
			MyMsg = "**************************************************************************************" ;Utility.Logger.Write(MyMsg);
			MyMsg = "Staet USB Test => " ; 
			if(USB_None_rbtn.Checked == true)
			   MyMsg += "No exception handling" ;
			else if(USB_Abort_rbtn.Checked == true)
			   MyMsg += "Abort" ;
			else if(USB_Reset_rbtn.Checked == true)
			   MyMsg += "Reset" ;
			Utility.Logger.Write(MyMsg);
			// One pass: FPGA reset, 8 MiB DMA write, then two SRAM read-and-verify rounds.
			// NextLoop records a failure that was recovered so the nested loops can unwind.
			while (true)
			{
				NextLoop = false ;
				
                //***********************************************************
                //  Reset_System_FPGA
                // 
				DataOut[0] = Reset_System_FPGA ; 
				// DataOut is shared by every command, so each field is set again here. Otherwise a
				// value such as byte 9 = 128 from a DMA read would carry over into the next
				// command.
				DataOut[1] = 0 ; 
				DataOut[2] = 0 ; 
				DataOut[3] = 0 ; 
				DataOut[4] = 0 ; 				
				DataOut[6] = Fail ; 	// fail reset
				DataOut[8] = 0 ; 
				DataOut[9] = 0 ;
				DataOut[L3] = 0 ;
				DataOut[L4] = 0 ;
				DataOut[5] = 0 ;
				DataOut[7] = 0 ;
			
				Status = USB_Transfer(i, DataOut, ref DataIn);
				// A command counts as successful only if the transfer status is 0 and the device
				// echoes both the command byte 0 and the byte 6 value.
				if ((Status == 0) && (DataOut[0] == DataIn[0]) && (DataOut[6] == DataIn[6]))
				{ // Success
				}
				else
				{ // not Success
					if (Status == 1) 
						MyMsg = "CMD Reset_System_FPGA transfer out fail DMAW" ;
					else if( Status == 2) 
						MyMsg = "CMD Reset_System_FPGA transfer in fail DMAW" ;
					else if( Status == 0) 
						MyMsg = "CMD Reset_System_FPGA return fail DMAW" ;
					
					InformationLabel.Text = MyMsg;
					System.Windows.Forms.Application.DoEvents();// to update one frame to screen for avoiding freezing by LCD write action

					Utility.Logger.Write(MyMsg);

					MyMsg = list_USB_data(DataOut, DataIn);
					Utility.Logger.Write(MyMsg);

					MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
					Utility.Logger.Write(MyMsg);

					// In "None" mode any failure ends the test immediately, leaving the log as it
					// stands.
					if(USB_None_rbtn.Checked == true)
					{
						return ;
					}
					// USB_Exception tries to recover the device. Only a return of 0 lets the loop
					// continue.
					Status = USB_Exception(i) ;

					if(Status == 0)
					{
						
					}
					else
					{
						MyMsg = "Exception handling Fail" ;
						Utility.Logger.Write(MyMsg);

						InformationLabel.Text = MyMsg;
						System.Windows.Forms.Application.DoEvents();

						return ;
					}
					
					MyMsg = "======================================================================================" ;
					Utility.Logger.Write(MyMsg);
					// Restarts the pass from the FPGA reset with the same LoopCount, so the same
					// pattern is written again.
					continue ;
				}
				
				// Write data to SRAM of FPGA by DMA command
				DMA_Data = LoopCount ;
				// 128 blocks × 65536 bytes = 8 MiB. DMA_Data carries on across blocks, so the
				// whole write is one continuous count. For example, with LoopCount = 1, block 0
				// holds words 1..16384 and block 1 starts at 16385.
				for (int b1 = 0 ; b1  < 128 ; b1++ )    // 128 blocks
				{
					// Halfway through, after 64 blocks (4 MiB), SRAM_To_FIFO is sent with byte 1 =
					// 1. Block 64 and the blocks after it are written only after this command
					// succeeds.
					if (b1 == 64)
					{
						DataOut[0] = SRAM_To_FIFO ; 
						DataOut[1] = 1 ; 
						DataOut[2] = 0 ; 
						DataOut[3] = 0 ; 
						DataOut[4] = 0 ; 				
						DataOut[6] = 254 ; 
						DataOut[8] = 0 ; 
						DataOut[9] = 0 ;
						DataOut[L3] = 0 ;
						DataOut[L4] = 0 ;
						DataOut[5] = 0 ;
						DataOut[7] = 0 ;
						
						Status = USB_Transfer(i, DataOut, ref DataIn);
						
						if ((Status == 0) && (DataOut[0] == DataIn[0]) && (DataOut[6] == DataIn[6]))
						{ // Success
						}
						else
						{ // not Success
							if (Status == 1) 
								MyMsg = "CMD SRAM_To_FIFO transfer out fail " ;
							else if( Status == 2) 
								MyMsg = "CMD SRAM_To_FIFO transfer in fail " ;
							else if( Status == 0) 
								MyMsg = "CMD SRAM_To_FIFO return fail " ;
							
							InformationLabel.Text = MyMsg;
							System.Windows.Forms.Application.DoEvents();// to update one frame to screen for avoiding freezing by LCD write action

							Utility.Logger.Write(MyMsg);

							MyMsg = list_USB_data(DataOut, DataIn);
							Utility.Logger.Write(MyMsg);

							MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
							Utility.Logger.Write(MyMsg);

							if(USB_None_rbtn.Checked == true)
							{
								return ;
							}
							Status = USB_Exception(i) ;

							if(Status != 0)
							{
								MyMsg = "Exception handling Fail" ;
								Utility.Logger.Write(MyMsg);

								InformationLabel.Text = MyMsg;
								System.Windows.Forms.Application.DoEvents();

								return ;
							}
							
							MyMsg = "======================================================================================" ;
							Utility.Logger.Write(MyMsg);
							NextLoop = true;
							// This break leaves only the block loop. NextLoop then makes the check
							// after the loop leave the pass loop as well.
							break;
						}
					}

					// Stores each value least-significant byte first. DMA_Data = 0x01020304
					// becomes bytes 04 03 02 01.
					for (int b2 = 0 ; b2  < 65536 ; b2+=4, DMA_Data++  )
					{
						DMA_WriteData[b2]   = (byte)((DMA_Data))  ;
						DMA_WriteData[b2+1] = (byte)((DMA_Data)  >>8);
						DMA_WriteData[b2+2] = (byte)((DMA_Data)  >>16);
						DMA_WriteData[b2+3] = (byte)((DMA_Data)  >>24);
					}

					// The command takes a word address, which is the byte offset divided by 4, and
					// only its low 24 bits are sent in bytes 2–4. For block 3 the offset is
					// 196608, the word address is 0xC000, and bytes 2/3/4 are 0x00/0xC0/0x00.
					Flash_waddr = (uint)(DMA_Address /4) ;
					DataOut[0] = 0 ;  DataOut[1] =  0 ;  DataOut[2] = (byte) (Flash_waddr)     ;
					DataOut[3] = (byte) (Flash_waddr >>8)  ;
					DataOut[4] = (byte) (Flash_waddr >>16) ;
					DataOut[6] = Command_Write_DMA 	; //  
					DataOut[8] = 0 ; 
					DataOut[9] =  0 ;
					// L3 = 1 with L4 = 0 goes with the 65536-byte payload length passed to the
					// transfer below.
					DataOut[L3] = (1) ;  //size == 16 == 0x00010000 == 65536
					DataOut[L4] = 0 ;
					DataOut[5] = (0) ;
					DataOut[7] = (0) ;
	
					// Uses the overload that sends DMA_WriteData as a payload after the command.
					// For this command only the status is checked, not the echo.
					Status = USB_Transfer(i, DataOut , DMA_WriteData , ref DataIn, 65536);
					
					if (Status != 0)
					{
						if (Status == 1)
							MyMsg = "CMD Command_Write_DMA transfer out fail" ;
						else if (Status == 2)
							MyMsg = "CMD Command_Write_DMA transfer in fail" ;

						InformationLabel.Text = MyMsg;
						System.Windows.Forms.Application.DoEvents();

						Utility.Logger.Write(MyMsg);

						MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
						Utility.Logger.Write(MyMsg);
						if(USB_None_rbtn.Checked == true)
						{
							return ;
						}
						Status = USB_Exception(i) ;

						if(Status != 0)
						{
							MyMsg = "Exception handling Fail" ;
							Utility.Logger.Write(MyMsg);

							InformationLabel.Text = MyMsg;
							System.Windows.Forms.Application.DoEvents();

							return ;
						}
						
						MyMsg = "======================================================================================" ;
						Utility.Logger.Write(MyMsg);
						NextLoop = true;
						break;
					}
					// Moves to the next 64 KiB block. Because this happens only after a successful
					// write, the offset of a failed block is never skipped.
					DMA_Address += 65536 ;
				}
				
				// A recovered failure during the write phase ends the whole handler here rather
				// than starting a new pass.
				if (NextLoop == true)
					break;
				
				// Read SRAM to FIFO
				RAM_Address = (int)LoopCount;
				// RAM_Address starts at LoopCount and runs on across both rounds, so the read-back
				// is expected to match the written count word for word. Round 0 covers the first 4
				// MiB and round 1 the second 4 MiB.
				for (int b1 = 0 ; b1 < 2 ; b1++ )  // 2
				{
							// Reset_System_FPGA
				
					DataOut[0] = Reset_System_FPGA ; 
					DataOut[1] = 0 ; 
					DataOut[2] = 0 ; 
					DataOut[3] = 0 ; 
					DataOut[4] = 0 ; 				
					DataOut[6] = Fail ; 	// fail reset
					DataOut[8] = 0 ; 
					DataOut[9] = 0 ;
					DataOut[L3] = 0 ;
					DataOut[L4] = 0 ;
					DataOut[5] = 0 ;
					DataOut[7] = 0 ;
					
					Status = USB_Transfer(i, DataOut, ref DataIn);
					
					if ((Status == 0) && (DataOut[0] == DataIn[0]) && (DataOut[6] == DataIn[6]))
					{ // Success
					}
					else
					{ // not Success
						if (Status == 1) 
							MyMsg = "CMD Reset_System_FPGA transfer out fail DMAR" ;
						else if( Status == 2) 
							MyMsg = "CMD Reset_System_FPGA transfer in fail DMAR" ;
						else if( Status == 0) 
							MyMsg = "CMD Reset_System_FPGA return fail DMAW" ;
		
							
						InformationLabel.Text = MyMsg;
						System.Windows.Forms.Application.DoEvents();// to update one frame to screen for avoiding freezing by LCD write action
	
						Utility.Logger.Write(MyMsg);
		
						MyMsg = list_USB_data(DataOut, DataIn);
						Utility.Logger.Write(MyMsg);
		
						MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
						Utility.Logger.Write(MyMsg);
		
						if(USB_None_rbtn.Checked == true)
						{
							return ;
						}
						Status = USB_Exception(i) ;
		
						if(Status == 0)
						{
								
						}
						else
						{
							MyMsg = "Exception handling Fail" ;
							Utility.Logger.Write(MyMsg);
		
							InformationLabel.Text = MyMsg;
							System.Windows.Forms.Application.DoEvents();
		
							return ;
						}
					
						MyMsg = "======================================================================================" ;
						Utility.Logger.Write(MyMsg);
						NextLoop = true ;
						break;
					}
				
					DataOut[0] = Read_SRAM ; 
					// Byte 1 picks the SRAM half: 0xAA for round 0 (logged as SRAM1) and 0xEE for
					// round 1 (SRAM2).
					if (b1 == 0)
						DataOut[1] = 0xAA ; 
					else
						DataOut[1] = 0xEE ;
					DataOut[2] = 0 ; 
					DataOut[3] = 0 ; 
					DataOut[4] = 0 ; 				
					DataOut[6] = Fail ; 	// fail reset
					DataOut[8] = 0 ; 
					DataOut[9] = 0 ;
					DataOut[L3] = 0 ;
					DataOut[L4] = 0 ;
					DataOut[5] = 0 ;
					DataOut[7] = 0 ;
					
					Status = USB_Transfer(i, DataOut, ref DataIn);
					
					if ((Status == 0) && (DataOut[0] == DataIn[0]) && (DataOut[6] == DataIn[6]))
					{ // Success
					}
					else
					{ // not Success
						if (Status == 1)
							MyMsg = "CMD Read_SRAM transfer out fail " + ((b1==0)?"SRAM1":"SRAM2" );
						else if( Status == 2) 
							MyMsg = "CMD Read_SRAM transfer in fail " + ((b1==0)?"SRAM1":"SRAM2" );
						else if( Status == 0) 
							MyMsg = "CMD Read_SRAM return fail " + ((b1==0)?"SRAM1":"SRAM2" );
						
						InformationLabel.Text = MyMsg;
						System.Windows.Forms.Application.DoEvents();// to update one frame to screen for avoiding freezing by LCD write action

						Utility.Logger.Write(MyMsg);

						MyMsg = list_USB_data(DataOut, DataIn);
						Utility.Logger.Write(MyMsg);

						MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
						Utility.Logger.Write(MyMsg);
						if(USB_None_rbtn.Checked == true)
						{
							return ;
						}
						Status = USB_Exception(i) ;

						if(Status == 0)
						{
						
						}
						else
						{
							MyMsg = "Exception handling Fail" ;
							Utility.Logger.Write(MyMsg);

							InformationLabel.Text = MyMsg;
							System.Windows.Forms.Application.DoEvents();

							return ;
						}
						
						MyMsg = "======================================================================================" ;
						Utility.Logger.Write(MyMsg);
						NextLoop = true ;
						break;
					}
					

					
					B_Count = 0 ; 
					// 128 chunks × 32768 bytes = 4 MiB per round, which is half of what the write
					// phase wrote.
					for (int b4 = 0 ; b4 < 128 ; b4++ ) // prersend read_sram to SRAM_To_FIFO
					{
					
						// Polls Check_RAM up to 500 times before each DMA read. B_Count doubles as
						// the poll counter.
						for (B_Count = 0 ; B_Count < 500 ; B_Count++) // prevent error interrup
						{
							// check RAM diag
							DataOut[0] = Check_RAM;
							DataOut[1] = 0 ; 
							DataOut[2] = 0 ; 
							DataOut[3] = 0 ; 
							DataOut[4] = 0 ; 				
							DataOut[6] = 254 ; 
							DataOut[8] = 0 ; 
							DataOut[9] = 0 ;
							DataOut[L3] = 0 ;
							DataOut[L4] = 0 ;
							DataOut[5] = 0 ;
							DataOut[7] = 0 ;
						
							Status = USB_Transfer(i, DataOut, ref DataIn);
						
							if ((Status == 0) && (DataOut[0] == DataIn[0]) && (DataOut[6] == DataIn[6]))
							{ // Success
							}
							else
							{ // not Success
								if (Status == 1)
									MyMsg = "CMD Check_RAM transfer out fail " + ((b1==0)?"SRAM1 for_loop ":"SRAM2 for_loop " ) + b4.ToString() ;
								else if( Status == 2) 
									MyMsg = "CMD Check_RAM transfer in fail " + ((b1==0)?"SRAM1 for_loop ":"SRAM2 for_loop " ) + b4.ToString() ;
								else if( Status == 0) 
									MyMsg = "CMD Check_RAM return fail " + ((b1==0)?"SRAM1 for_loop ":"SRAM2 for_loop " ) + b4.ToString() ;
							
								InformationLabel.Text = MyMsg;
								System.Windows.Forms.Application.DoEvents();// to update one frame to screen for avoiding freezing by LCD write action

								Utility.Logger.Write(MyMsg);

								MyMsg = list_USB_data(DataOut, DataIn);
								Utility.Logger.Write(MyMsg);

								MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
								Utility.Logger.Write(MyMsg);
								if(USB_None_rbtn.Checked == true)
								{
									return ;
								}
								Status = USB_Exception(i) ;

								if(Status == 0)
								{
						
								}
								else
								{
									MyMsg = "Exception handling Fail" ;
									Utility.Logger.Write(MyMsg);

									InformationLabel.Text = MyMsg;
									System.Windows.Forms.Application.DoEvents();

									return ;
								}
						
								MyMsg = "======================================================================================" ;
								Utility.Logger.Write(MyMsg);
								NextLoop = true;
								break;
							}
					
							// A reply byte 1 of 82 ends polling and lets the read go ahead, and 66
							// means poll again. Any other value is logged as a failure and the
							// handler returns without trying recovery.
							if( DataIn[1] == 82 )
							{
								break ;
							}
							else if ( DataIn[1] != 66 )
							{
								MyMsg = "CMD Check_RAM return fail " + ((b1==0)?"SRAM1 for_loop ":"SRAM2 for_loop " ) + b4.ToString() ;
								InformationLabel.Text = MyMsg;
								System.Windows.Forms.Application.DoEvents();// to update one frame to screen for avoiding freezing by LCD write action

								Utility.Logger.Write(MyMsg);

								MyMsg = list_USB_data(DataOut, DataIn);
								Utility.Logger.Write(MyMsg);

								MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
								Utility.Logger.Write(MyMsg);

								return ;
							}
						}
						// The break in the poll loop only leaves that loop, so a recovered failure
						// is passed on here to stop the chunk loop too.
						if (NextLoop == true)
						{
							break ; // get out for b4 loop
						}
						
						// B_Count reaches 500 only when all polls ran without a reply of 82.
						if (B_Count == 500)
						{
							MyMsg = "Check_RAM Timeout" + ((b1==0)?"SRAM1 for_loop ":"SRAM2 for_loop " ) + b4.ToString() ;
							InformationLabel.Text = MyMsg;
							System.Windows.Forms.Application.DoEvents();// to update one frame to screen for avoiding freezing by LCD write action
							
							Utility.Logger.Write(MyMsg);

							MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
							Utility.Logger.Write(MyMsg);

							return ;
						}

						// Rrad DMA Count 32768
						DataOut[0] = 0 ;  DataOut[1] =  0 ;DataOut[2] = 0 ; DataOut[3] =0 ; DataOut[4] = 0 ;
						DataOut[6] = Command_Read_DMA 	; // DMA read
						DataOut[8] = 0 ; 
						// Byte 9 = 128 goes with the 32768-byte read length. Later commands set
						// byte 9 back to 0.
						DataOut[9] =  128 ;
						DataOut[L3] = (0) ;
						DataOut[L4] = 0 ;
						DataOut[5] = (0) ;
						DataOut[7] = (0) ;
						
						// DataOut is passed as the payload buffer, and the transfer expects 32768
						// bytes back in DataIn.
						Status = USB_Transfer(i, DataOut , DataOut, ref DataIn, 32768);

						if (Status != 0)
						{
							if (Status == 1)
								MyMsg = "CMD Command_Read_DMA transfer out fail" + ((b1==0)?"SRAM1 for_loop ":"SRAM2 for_loop " ) + b4.ToString() ;
							else if (Status == 2)
								MyMsg = "CMD Command_Read_DMA transfer in fail" + ((b1==0)?"SRAM1 for_loop ":"SRAM2 for_loop " ) + b4.ToString() ;

							InformationLabel.Text = MyMsg;
							System.Windows.Forms.Application.DoEvents();// to update one frame to screen for avoiding freezing by LCD write action

							Utility.Logger.Write(MyMsg);

							MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
							Utility.Logger.Write(MyMsg);
							if(USB_None_rbtn.Checked == true)
							{
								return ;
							}
							Status = USB_Exception(i) ;
							
							// RAM_Address − 1 is the last expected word that was checked
							// successfully before this chunk.
							MyMsg = "last 32K data end 0x" + (RAM_Address-1).ToString("X8");
							Utility.Logger.Write(MyMsg);

							if(Status != 0)
							{
								MyMsg = "Exception handling Fail" ;
								Utility.Logger.Write(MyMsg);

								InformationLabel.Text = MyMsg;
								System.Windows.Forms.Application.DoEvents();

								return ;
							}
					
							MyMsg = "======================================================================================" ;
							Utility.Logger.Write(MyMsg);
							NextLoop = true ;
							break;
						}
					
						if (NextLoop == true)
							break;

						// Copies the payload out before DataIn is reused by the next Check_RAM
						// poll.
						Array.Copy(DataIn, 0 , RAM_ReadData, 0, 32768 ) ;
						B_Count += 32768 ;

						//Verification
						for (int b3 = 0 ; b3 < 32768 ; b3+=4,RAM_Address++   )
						{
							// Each little-endian word must equal RAM_Address, which goes up by one
							// per word. With LoopCount = 5, the first word of SRAM1 must be 5,
							// chunk 1 starts at 5 + 8192 = 8197, and SRAM2 starts at 5 + 1048576.
							if ((RAM_ReadData[b3] != (byte)RAM_Address ) ||(RAM_ReadData[b3+1] != (byte)(RAM_Address>>8)) ||(RAM_ReadData[b3+2] != (byte)(RAM_Address >> 16)) || (RAM_ReadData[b3+3] != (byte)(RAM_Address>>24)))
							{

								MyMsg = ((b1==0)?"SRAM1 for_loop ":"SRAM2 for_loop " ) + b4.ToString()   ;
								MyMsg+= "is error ! Index = 0x" + RAM_Address.ToString("X8") ;
								// The read value is printed most-significant byte first, so bytes
								// 04 03 02 01 show as 0x01020304.
								MyMsg+= " Read = 0x" + RAM_ReadData[b3+3].ToString("X2") + RAM_ReadData[b3+2].ToString("X2") + RAM_ReadData[b3+1].ToString("X2") + RAM_ReadData[b3].ToString("X2") ;
								Msg.Text = MyMsg;

								Utility.Logger.Write(MyMsg);

								MyMsg = "Loop Count = " + LoopCount.ToString("D9"); 
								Utility.Logger.Write(MyMsg);
								return ;
							}
						}
					}
					// This leaves the round loop only. The pass still reaches the loop-count
					// display, and LoopCount still goes up unless a stop was requested.
					if (NextLoop == true)
						break ;
				}

				InformationLabel.Text = "Loop Count " + LoopCount.ToString("D9"); 
				System.Windows.Forms.Application.DoEvents();// to update one frame to screen for avoiding freezing by LCD write action

			
				//*************************************************************
				if (Test_Loop_Stop == true)
				{
						// The stop request is honoured only here, after a pass has written and
						// verified the full 8 MiB.
						MyMsg = "Loop Count = " + LoopCount.ToString("D9")+ " Pass" ;
						Utility.Logger.Write(MyMsg);
						return ;
				}
				else
					LoopCount++ ;
			}	
        }
        /// <summary>
        /// Sends an LCU select, then the all-LCU command, then one register write for each of the
        /// 16 Reg_tb boxes. Any failure reports the error and stops the chain. The button is
        /// enabled again only after all 16 writes succeed.
        /// </summary>
        private void Set_Reg_btn_Click(object sender, System.EventArgs e)
        {
        	// The device index is fixed at 0 here, unlike the loop test, which uses
        	// Check_Bank_Select.
        	int 	i = 0 ;
        	byte[] 	DataOut = new byte[12] ;
            byte[] DataIn= new byte[12] ;
        	int 	Status = 0 ;
			//  1. Select DB (MSG_CMD_SEL_LCU)
			//  2. Write Value (MGS_CMD_SET_REG)
			//  3. Read LCU ready AC.25h		???
			i = 0 ;
			
			Set_Reg_btn.Enabled = false ;
			
			Msg.Text = "" ;
			InformationLabel.Text = "" ;

			// Byte 1 = 3 is the same value that Do_CMD_btn_Click sends when neither the left nor
			// the right LCU radio button is checked.
			DataOut[0] = 7 ; // MSG_CMD_SEL_LCU ==  0x_7
			DataOut[1] = 3 ; // 
			DataOut[2] = 0 ; 
			DataOut[3] = 0 ; 
			DataOut[4] = 0 ; 				
			DataOut[6] = Fail ; 	// fail reset 
			DataOut[8] = 0 ; 
			DataOut[9] = 0 ;
			DataOut[L3] = 0 ; //leng
			DataOut[L4] = 0 ;
			DataOut[5] = 0 ;
			DataOut[7] = 0 ;
			
			Status = USB_Transfer(i, DataOut, ref DataIn);
			
			// Failures are reported through ShowMsg when page is 0 and through Msg otherwise. Only
			// the transfer status is checked here, not the echoed bytes.
			if (Status != 0)
			{
				if (page == 0)
				ShowMsg(i, "SYS CMD Fail - Select LCU", false) ;
				else
				Msg.Text = "SYS CMD Fail - Select LCU"  ;
			}
			
			else
			{
				DataOut[0] = 3 ; // select all LCU
				DataOut[1] = Fail ; // 
				DataOut[2] = 0 ; 
				DataOut[3] = 0 ; 
				DataOut[4] = 0 ; 				
				DataOut[6] = 253 ; 	// fail reset 
				DataOut[8] = 0 ; 
				DataOut[9] = 0 ;
				DataOut[L3] = 0 ; //leng
				DataOut[L4] = 0 ;
				DataOut[5] = 0 ;
				DataOut[7] = 0 ;
				
				Status = USB_Transfer(i, DataOut, ref DataIn);
				
				if (Status != 0)
				{
					if (page == 0)
					ShowMsg(i, "SYS CMD Fail - Select LCU", false) ;
					else
					Msg.Text = "SYS CMD Fail - Select LCU"  ;
				}
				else
				{
					// Boxes are written in index order, and the first failure stops the remaining
					// writes.
					for (int t = 0 ; t < 16; t++)
					{
						int Addr = 0 ;
						// An empty box is written back as "0", so the form shows what was actually
						// sent.
						if (Reg_tb[t].Text == "")	Reg_tb[t].Text = "0" ;
						// The text is parsed as hex. int.Parse throws on text that is not valid
						// hex, which stops the handler with the button still disabled.
						Addr = int.Parse(Reg_tb[t].Text, System.Globalization.NumberStyles.HexNumber) ;
						DataOut[0] = 1 ; 
						// The box value goes into bytes 1–2 and its index t into bytes 3–4, the
						// same slots Set_Random uses for data and address. For Reg_tb[5] = "1A2B"
						// the bytes are 2B 1A 05 00, and bits above 16 are dropped.
						DataOut[1] = (byte)(Addr) ; 
						DataOut[2] = (byte)(Addr >>8) ; 
						DataOut[3] = (byte)(t) ; 
						DataOut[4] = (byte)(t>>8) ; 				
						DataOut[6] = 253 ; 	// fail reset 
						DataOut[8] = 0 ; 
						DataOut[9] = 0 ;
						DataOut[L3] = 0 ; //leng
						DataOut[L4] = 0 ;
						DataOut[5] = 0 ;
						DataOut[7] = 0 ;
							
						Status = USB_Transfer(i, DataOut, ref DataIn);
							
						if (Status != 0)
						{
							if (page == 0)
							ShowMsg(i, "SYS CMD Fail - Set Regster", false) ;
							else
							Msg.Text = "SYS CMD Fail - Set Regster"  ;
							// The handler returns with Set_Reg_btn still disabled.
							return ;
						}
					}
					
					Set_Reg_btn.Enabled = true ;
				}
			}
			
        }
        

        /// <summary>
        /// Sends the same LCU selection steps as Set_Reg_btn_Click, then one register write built
        /// from the address and data text boxes. The button is enabled again only after that write
        /// succeeds.
        /// </summary>
        private void Set_Random_btn_Click(object sender, System.EventArgs e)
        {
        	int 	i = 0 ;
        	byte[] 	DataOut = new byte[12] ;
            byte[] DataIn= new byte[12] ;
        	int 	Status = 0 ;
			//  1. Select DB (MSG_CMD_SEL_LCU)
			//  2. Write Value (MGS_CMD_SET_REG)
			//  3. Read LCU ready AC.25h		???
			i = 0 ;
			
			Set_Random_btn.Enabled = false ;
		
			Msg.Text = "" ;
			InformationLabel.Text = "" ;

			DataOut[0] = 7 ; // MSG_CMD_SEL_LCU ==  0x_7
			DataOut[1] = 3 ; // 
			DataOut[2] = 0 ; 
			DataOut[3] = 0 ; 
			DataOut[4] = 0 ; 				
			DataOut[6] = Fail ; 	// fail reset 
			DataOut[8] = 0 ; 
			DataOut[9] = 0 ;
			DataOut[L3] = 0 ; //leng
			DataOut[L4] = 0 ;
			DataOut[5] = 0 ;
			DataOut[7] = 0 ;
			
			Status = USB_Transfer(i, DataOut, ref DataIn);
			
			if (Status != 0)
			{
				if (page == 0)
				ShowMsg(i, "SYS CMD Fail - Select LCU", false) ;
				else
				Msg.Text = "SYS CMD Fail - Select LCU"  ;
			}
			
			else
			{
				DataOut[0] = 3 ; // select all LCU
				DataOut[1] = Fail ; // 
				DataOut[2] = 0 ; 
				DataOut[3] = 0 ; 
				DataOut[4] = 0 ; 				
				DataOut[6] = 253 ; 	// fail reset 
				DataOut[8] = 0 ; 
				DataOut[9] = 0 ;
				DataOut[L3] = 0 ; //leng
				DataOut[L4] = 0 ;
				DataOut[5] = 0 ;
				DataOut[7] = 0 ;
				
				Status = USB_Transfer(i, DataOut, ref DataIn);
				
				if (Status != 0)
				{
					if (page == 0)
					ShowMsg(i, "SYS CMD Fail - Select LCU", false) ;
					else
						Msg.Text = "SYS CMD Fail - Select LCU"  ;
				}
				else
				{
					int Addr = 0 ;
					int Data = 0 ;
					
					if (Reg_Addr_tb.Text == "")	Reg_Addr_tb.Text = "0" ;
					if (Reg_Data_tb.Text == "")	Reg_Data_tb.Text = "0" ;
					// Both boxes are read as hex, so "10" means 16. Empty boxes are filled with
					// "0" first.
					Addr = int.Parse(Reg_Addr_tb.Text, System.Globalization.NumberStyles.HexNumber) ;
					Data = int.Parse(Reg_Data_tb.Text, System.Globalization.NumberStyles.HexNumber) ;
					DataOut[0] = 1 ; 
					// Data goes little-endian into bytes 1–2 and Addr into bytes 3–4, and only the
					// low 16 bits of each are sent. Addr 0x25 with data 0x1234 gives 34 12 25 00.
					DataOut[1] = (byte)(Data) ; 
					DataOut[2] = (byte)(Data >>8) ; 
					DataOut[3] = (byte)(Addr) ; 
					DataOut[4] = (byte)(Addr>>8) ; 				
					DataOut[6] = 253 ; 	// fail reset 
					DataOut[8] = 0 ; 
					DataOut[9] = 0 ;
					DataOut[L3] = 0 ; //leng
					DataOut[L4] = 0 ;
					DataOut[5] = 0 ;
					DataOut[7] = 0 ;
							
					Status = USB_Transfer(i, DataOut, ref DataIn);
		
					// If the write fails the button stays disabled.
					if (Status != 0)
					{
						if (page == 0)
						ShowMsg(i, "SYS CMD Fail - Set Regster", false) ;
						else
						Msg.Text = "SYS CMD Fail - Set Regster"  ;
					}
					else
						Set_Random_btn.Enabled = true ;
				}
			}
        }

        /// <summary>
        /// Sets the DUT maximum, selects the LCU, sends the socket value, issues the command, polls
        /// for LCU ready, and then reads back a 16-bit response. Each step runs only if the step
        /// before it returned status 0.
        /// </summary>
        private void Do_CMD_btn_Click(object sender, System.EventArgs e)
        {
//  1. Select DB (MSG_CMD_SEL_LCU)
//  2. Write Value (MGS_CMD_SET_REG)
//  3. Read LCU ready AC.25h		???
        	int 	i = 0 ;
			int   	j;
        	byte[] 	DataOut = new byte[12] ;
            byte[] DataIn= new byte[12] ;
        	int 	Status = 0 ;
			i = 0 ;
			
			Msg.Text = "" ;
			InformationLabel.Text = "" ;
			Do_CMD_btn.Enabled = false;

			// Send to LCU_select
			byte Data8= 0 ;
			// DUT maximum is 4 or 16 when that radio button is checked, and 8 otherwise.
			if (Dut_max4_rbtn.Checked == true)
				Data8 = 4 ;
			else if (Dut_max16_rbtn.Checked == true)
				Data8 = 16 ;
			else
				Data8 = 8 ;
			
			
			DataOut[0] = 3 ; // select all LCU
			DataOut[1] = Data8 ; // 
			DataOut[2] = 0 ; 
			DataOut[3] = 0 ; 
			DataOut[4] = 0 ; 				
			DataOut[6] = 254 ; 	// fail reset 
			DataOut[8] = 0 ; 
			DataOut[9] = 0 ;
			DataOut[L3] = 0 ; //leng
			DataOut[L4] = 0 ;
			DataOut[5] = 0 ;
			DataOut[7] = 0 ;
				
			Status = USB_Transfer(i, DataOut, ref DataIn);
				
			if (Status != 0)
			{
				if (page == 0)
					ShowMsg(i, "SYS CMD Fail - Set DUT Max", false) ;
				else
					Msg.Text = "SYS CMD Fail - Set DUT Max"  ;
			}
			else
			{
				int Addr2 = 3 ; 
				// 1 selects the left LCU, 2 the right, and 3 is used when neither button is
				// checked.
				if (L_LCU_rbtn.Checked == true)
					Addr2 = 1 ;
				else if (R_LCU_rbtn.Checked == true)
					Addr2 = 2 ;
				else
					Addr2 = 3 ;
				
				DataOut[0] = 7 ; // MSG_CMD_SEL_LCU ==  0x_7
				DataOut[1] = (byte)(Addr2) ; // 
				DataOut[2] = 0 ; 
				DataOut[3] = 0 ; 
				DataOut[4] = 0 ; 				
				DataOut[6] = Fail ; 	// fail reset 
				DataOut[8] = 0 ; 
				DataOut[9] = 0 ;
				DataOut[L3] = 0 ; //leng
				DataOut[L4] = 0 ;
				DataOut[5] = 0 ;
				DataOut[7] = 0 ;
				
				Status = USB_Transfer(i, DataOut, ref DataIn);
				
				if (Status != 0)
				{
					if (page == 0)
					ShowMsg(i, "SYS CMD Fail - Select LCU", false) ;
					else
						Msg.Text = "SYS CMD Fail - Select LCU"  ;
				}
				else
				{
					// Send SOCKET command

					int Addr3 = 0;
					if (Socket_tb.Text == "")	Socket_tb.Text = "1" ;
					// The socket number is parsed as hex, with "1" used for an empty box, and sent
					// little-endian in bytes 1–2.
					Addr3 = int.Parse(Socket_tb.Text, System.Globalization.NumberStyles.HexNumber) ;
				
					DataOut[0] = 3 ; 
					DataOut[1] = (byte)(Addr3 ) ; // 
					DataOut[2] = (byte)(Addr3>> 8) ; 
					DataOut[3] = 0 ; 
					DataOut[4] = 0 ; 				
					DataOut[6] = 253 ; 	// fail reset 
					DataOut[8] = 0 ; 
					DataOut[9] = 0 ;
					DataOut[L3] = 0 ; //leng
					DataOut[L4] = 0 ;
					DataOut[5] = 0 ;
					DataOut[7] = 0 ;
					
					Status = USB_Transfer(i, DataOut, ref DataIn);
					
					if (Status !=0   )
					{
						if (page == 0)
						ShowMsg(i, "SYS CMD Fail - Select LCU", false) ;
						else
						Msg.Text = "SYS CMD Fail - Select LCU"  ;
					}
					else
					{
						// Send DoCommand
						int Addr4 = 1 ;
						if (CMD_tb.Text == "")	CMD_tb.Text = "1" ;
						Addr4 = int.Parse(CMD_tb.Text, System.Globalization.NumberStyles.HexNumber) ;
						
						int Addr5 = 0;
						if (SCMD_tb.Text == "")	SCMD_tb.Text = "0" ;
						Addr5 = int.Parse(SCMD_tb.Text, System.Globalization.NumberStyles.HexNumber) ;
						
						// The sub-command from SCMD_tb goes in bytes 1–2 and the command from
						// CMD_tb in bytes 3–4, each as 16 bits little-endian.
						DataOut[0] = 10 ; // DoCommand
						DataOut[1] = (byte)(Addr5) ; // 
						DataOut[2] = (byte)(Addr5 >> 8) ; 
						DataOut[3] = (byte)(Addr4) ; 
						DataOut[4] = (byte)(Addr4>> 8) ; 				
						DataOut[6] = 253 ; 	// fail reset 
						DataOut[8] = 0 ; 
						DataOut[9] = 0 ;
						DataOut[L3] = 0 ; //leng
						DataOut[L4] = 0 ;
						DataOut[5] = 0 ;
						DataOut[7] = 0 ;
						
						Status = USB_Transfer(i, DataOut, ref DataIn);
						
						if (Status != 0)
						{
							if (page == 0)
							ShowMsg(i, "SYS CMD Fail - DoCommand", false) ;
							else
							Msg.Text = "SYS CMD Fail - DoCommand"  ;
						}
						else
						{
							int	Count =1 ;
							if (timeout_tb.Text == "")	timeout_tb.Text = "1" ;
							// The poll count is also read as hex, so "10" gives 16 calls to
							// WaitLcuReady.
							Count = int.Parse(timeout_tb.Text, System.Globalization.NumberStyles.HexNumber) ;
							
							for (j = 0 ; j < Count ; j++)
							{
								byte LCU_ready = 66 ;
								// Each call reports a ready byte. A value of 82 ends polling
								// early.
								WaitLcuReady(i, out LCU_ready,1);
								if (LCU_ready== 82)
								{
									DataIn[1] = LCU_ready ; break;
								}
							}
							// A polling timeout is only shown. The response is still read below,
							// and its reply overwrites DataIn.
							if (j == Count) 
								Msg.Text = "Polling timeout";

							// Read response from FPGA

							DataOut[0] = 2 ; // 
							DataOut[1] = 0 ; 
							DataOut[2] = 0 ; 
							DataOut[3] = 0 ; 
							DataOut[4] = 0 ; 				
							DataOut[6] = 252 ; 	// fail reset 
							DataOut[8] = 0 ; 
							DataOut[9] = 0 ;
							DataOut[L3] = 0 ; //leng
							DataOut[L4] = 0 ;
							DataOut[5] = 0 ;
							DataOut[7] = 0 ;
								
							Status = USB_Transfer(i, DataOut, ref DataIn);
								
							if (Status != 0)
							{
								if (page == 0)
								ShowMsg(i, "SYS CMD Fail - DoCommand", false) ;
								else
								Msg.Text = "SYS CMD Fail - DoCommand"  ;
							}
							else
							{
								// Prints DataIn[2] then DataIn[1] as four hex digits. Reply bytes
								// 1 = 0x34 and 2 = 0x12 show as "1234".
								InformationLabel.Text =  "Soeket : " + DataIn[2].ToString("X2") + DataIn[1].ToString("X2") ;
								Do_CMD_btn.Enabled = true;
							}
						}
					}
				}
			}        	
        }

        /// <summary>
        /// Uses the same DUT-maximum and LCU selection as Do_CMD_btn_Click, then sends a
        /// zero-valued select, a clear-status command and a reset-DUT command in that order. Each
        /// step runs only if the previous one returned status 0. The button is enabled again only
        /// after the last step succeeds.
        /// </summary>
        private void RST_Init_LCU_btn_Click(object sender, System.EventArgs e)
        {
//  1. Select DB (MSG_CMD_SEL_LCU)
//  2. Write Value (MGS_CMD_SET_REG)
//  3. Read LCU ready AC.25h		???
        	int 	i = 0 ;
        	byte[] 	DataOut = new byte[12] ;
            byte[] DataIn= new byte[12] ;
        	int 	Status = 0 ;
			i = 0 ;
			
			RST_Init_LCU_btn.Enabled = false;
			Msg.Text = "" ;
			InformationLabel.Text = "" ;

			// Send to LCU_select
			byte Data8= 0 ;
			if (Dut_max4_rbtn.Checked == true)
				Data8 = 4 ;
			else if (Dut_max16_rbtn.Checked == true)
				Data8 = 16 ;
			else
				Data8 = 8 ;
			
			
			DataOut[0] = 3 ; // select all LCU
			DataOut[1] = Data8 ; // 
			DataOut[2] = 0 ; 
			DataOut[3] = 0 ; 
			DataOut[4] = 0 ; 				
			DataOut[6] = 254 ; 	// fail reset 
			DataOut[8] = 0 ; 
			DataOut[9] = 0 ;
			DataOut[L3] = 0 ; //leng
			DataOut[L4] = 0 ;
			DataOut[5] = 0 ;
			DataOut[7] = 0 ;
				
			Status = USB_Transfer(i, DataOut, ref DataIn);
				
			if (Status != 0)
			{
				if (page == 0)
					ShowMsg(i, "SYS CMD Fail - Set DUT Max", false) ;
				else
					Msg.Text = "SYS CMD Fail - Set DUT Max"  ;
			}
			else
			{
				int Addr2 = 3 ; 
				if (L_LCU_rbtn.Checked == true)
					Addr2 = 1 ;
				else if (R_LCU_rbtn.Checked == true)
					Addr2 = 2 ;
				else
					Addr2 = 3 ;
				
				DataOut[0] = 7 ; // MSG_CMD_SEL_LCU ==  0x_7
				DataOut[1] = (byte)(Addr2) ; // 
				DataOut[2] = 0 ; 
				DataOut[3] = 0 ; 
				DataOut[4] = 0 ; 				
				DataOut[6] = Fail ; 	// fail reset 
				DataOut[8] = 0 ; 
				DataOut[9] = 0 ;
				DataOut[L3] = 0 ; //leng
				DataOut[L4] = 0 ;
				DataOut[5] = 0 ;
				DataOut[7] = 0 ;
				
				Status = USB_Transfer(i, DataOut, ref DataIn);
				
				if (Status != 0)
				{
					if (page == 0)
					ShowMsg(i, "SYS CMD Fail - Select LCU", false) ;
					else
						Msg.Text = "SYS CMD Fail - Select LCU"  ;
				}
				else
				{
					// Send Clear Command
					DataOut[0] = 3 ; // select all LCU
					// Byte 1 = 0 here, where the DUT-maximum step sent 4, 8 or 16.
					DataOut[1] = 0 ; // 
					DataOut[2] = 0 ; 
					DataOut[3] = 0 ; 
					DataOut[4] = 0 ; 				
					DataOut[6] = Fail ; 	// fail reset 
					DataOut[8] = 0 ; 
					DataOut[9] = 0 ;
					DataOut[L3] = 0 ; //leng
					DataOut[L4] = 0 ;
					DataOut[5] = 0 ;
					DataOut[7] = 0 ;
					
					Status = USB_Transfer(i, DataOut, ref DataIn);
					
					if (Status !=0   )
					{
						if (page == 0)
						ShowMsg(i, "SYS CMD Fail - Reset LCU", false) ;
						else
						Msg.Text = "SYS CMD Fail - Reset LCU"  ;
					}
					else
					{
						// Reset Command
						DataOut[0] = 15 ; // clear DUT status(error status)
						// Clearing the DUT status comes before the reset that follows, and the
						// reset is sent only if the clear succeeded.
						DataOut[1] = 0 ; // 
						DataOut[2] = 0 ; 
						DataOut[3] = 0 ; 
						DataOut[4] = 0 ; 				
						DataOut[6] = 253 ; 	// fail reset 
						DataOut[8] = 0 ; 
						DataOut[9] = 0 ;
						DataOut[L3] = 0 ; //leng
						DataOut[L4] = 0 ;
						DataOut[5] = 0 ;
						DataOut[7] = 0 ;
							
						Status = USB_Transfer(i, DataOut, ref DataIn);
							
						if (Status != 0)
						{
							if (page == 0)
							ShowMsg(i, "SYS CMD Fail - Reset LCU", false) ;
							else
							Msg.Text = "SYS CMD Fail - Reset LCU"  ;
						}
						else
						{
							// Reset Command
							DataOut[0] = 16 ; // reset DUT
							// This is the last step, and only its success enables the button
							// again.
							DataOut[1] = 0 ; // 
							DataOut[2] = 0 ; 
							DataOut[3] = 0 ; 
							DataOut[4] = 0 ; 				
							DataOut[6] = 253 ; 	// fail reset 
							DataOut[8] = 0 ; 
							DataOut[9] = 0 ;
							DataOut[L3] = 0 ; //leng
							DataOut[L4] = 0 ;
							DataOut[5] = 0 ;
							DataOut[7] = 0 ;
								
							Status = USB_Transfer(i, DataOut, ref DataIn);
								
							if (Status != 0)
							{
								if (page == 0)
								ShowMsg(i, "SYS CMD Fail - Reset LCU", false) ;
								else
								Msg.Text = "SYS CMD Fail - Reset LCU"  ;
							}
							else
							RST_Init_LCU_btn.Enabled = true ;	
						}
					}						

				}
			}        	
        }        	
	}

}
