/*
 * Runs a polled serial exchange with an attached controller and decodes its replies into
 * ShockwaveModule fields. Each CommunicationHandle call advances a four-step state machine: it
 * builds a command frame, reads whatever reply has arrived, checks and decodes it, then idles one
 * call. TXTimer_Tick does the actual transmission in small chunks, sharing RS232TxBuffer and
 * NrBytesToSend with the frame builder. CommunicationInit must run first; if opening the port
 * fails, it leaves RS232Port null and does not allocate the buffers or start the timer.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace Shockmaster
{
    //###################################################################################################
    public static class Communication
    {
        /// <summary>
        /// Values are in cycle order, and each CommunicationHandle call moves one step, so a full
        /// exchange spans four calls.
        /// </summary>
        public enum CommunicationState:int
        {
            Set_Parameters = 0,
            Read_Answer = 1,
            Analyse_Answer = 2,
            Sleep = 3,
        }

        /// <summary>
        /// Size of both buffers, and also the limit above which pending input is discarded instead
        /// of read.
        /// </summary>
        private const    int    RS232BufferSize = 100;          // [byte]
        /// <summary>
        /// Maximum bytes written per timer tick.
        /// </summary>
        private const    int    NrBytesPerTime= 5;              // [byte]
        /// <summary>
        /// 26 frame bytes plus the two checksum characters.
        /// </summary>
        private const    int    TXMessageLength = 28;           // [byte]
        /// <summary>
        /// A valid reply must be exactly this long, and its last two bytes are its checksum
        /// characters.
        /// </summary>
        private const    int    RXMessageLength = 46;           // [byte]
        public  static  SerialPort    RS232Port;             // serial port
        private static  byte[]        RS232TxBuffer;
        public  static  byte[]        RS232RxBuffer;
        /// <summary>
        /// Checksum computed over the received frame and compared against reply bytes 44 and 45.
        /// </summary>
        public  static  byte        CalcCRC_Low = 0;
        public  static  byte        CalcCRC_High = 0;
        /// <summary>
        /// Windows Forms timer, so Tick is raised through the message loop of the thread that
        /// created it.
        /// </summary>
        private static  Timer        TXTimer = new Timer();
        /// <summary>
        /// Bytes of RS232TxBuffer still unsent; the next write offset is derived as TXMessageLength
        /// minus this.
        /// </summary>
        private static  int            NrBytesToSend = 0;
        public  static  CommunicationState    RS232CommunicationState = CommunicationState.Set_Parameters;

        //###################################################################################################
        public static void CommunicationInit()
        {
            try
            {
                OperatingSystem os_info = Environment.OSVersion;
                // Port name depends on the OS major version and, on version 6, also on the
                // controller mode.
                if (os_info.Version.Major == 5)
                {
                    RS232Port = new SerialPort("COM1:", 19200, Parity.None, 8, StopBits.One); //create new serial port
                }
                else if (os_info.Version.Major == 6)
                {
                    if (Globals.CurrentµCMode == Globals.µCMode.Compulab)
                    {
                        RS232Port = new SerialPort("COM4:", 19200, Parity.None, 8, StopBits.One); //create new serial port
                    }
                    else if (Globals.CurrentµCMode == Globals.µCMode.Tegra2)
                    {
                        RS232Port = new SerialPort("COM1:", 19200, Parity.None, 8, StopBits.One); //create new serial port
                    }
                }
                // On a first call, any other major version leaves RS232Port null, so this throws
                // and the catch path runs.
                RS232Port.Open(); //open serial port
            }
            catch (Exception )
            {
                // Returning here skips buffer allocation and timer setup.
                RS232Port = null;
                return;
            }
            RS232TxBuffer = new byte[RS232BufferSize];
            RS232RxBuffer = new byte[RS232BufferSize];

            // Serial Timer
            TXTimer.Interval = 1;
            TXTimer.Enabled = true;
            TXTimer.Tick += new EventHandler(TXTimer_Tick);
        }

        //###################################################################################################
        public static void CommunicationHandle(bool Valve1, bool Valve2, bool Pump, bool ResetPulses, bool CountEnable, byte Set_Pressure, int Set_Shocks, int Frequency, byte PulsLen, byte CoorRead)

        {
            switch (RS232CommunicationState)
            {
                // ------------------  State 1 -------------------
                // prepair messages to send
                case CommunicationState.Set_Parameters:
                    // Frame layout: three fixed header bytes, two flag digits, then fields each
                    // followed by 0x3B, a 0x03 terminator at 25, and the checksum at 26 and 27.
                    RS232TxBuffer[0] = 0x01;
                    RS232TxBuffer[1] = 0x4F;
                    RS232TxBuffer[2] = 0x02;
                    RS232TxBuffer[3] = 0x00;
                    // Flags use bits 3 and 2; with both set the value is 12, which NibleToHex
                    // turns into 'C'.
                    if (ResetPulses) { RS232TxBuffer[3] = Convert.ToByte(RS232TxBuffer[3] | 8); }
                    if (CountEnable) { RS232TxBuffer[3] = Convert.ToByte(RS232TxBuffer[3] | 4); }
                    NibleToHex(ref RS232TxBuffer[3]);    
                    RS232TxBuffer[4] = 0x00;
                    // Valve1, Pump and Valve2 use bits 0 to 2, so the value never exceeds 7 and
                    // fits one hex digit.
                    if (Valve1) { RS232TxBuffer[4] = Convert.ToByte(RS232TxBuffer[4] | 1); }
                    if (Pump) { RS232TxBuffer[4] = Convert.ToByte(RS232TxBuffer[4] | 2); }
                    if (Valve2) { RS232TxBuffer[4] = Convert.ToByte(RS232TxBuffer[4] | 4); }
                    NibleToHex(ref RS232TxBuffer[4]);   
                    RS232TxBuffer[5] = 0x3B;
                    // Two hex digits, high nibble first; pressure 42 (0x2A) becomes '2','A'.
                    ByteToHex(Set_Pressure, out RS232TxBuffer[6], out RS232TxBuffer[7]);
                    RS232TxBuffer[8] = 0x3B;
                    // Only the low 16 bits go out; 1000 (0x03E8) becomes "03E8".
                    WordToHex(Set_Shocks, out RS232TxBuffer[9], out RS232TxBuffer[10], out RS232TxBuffer[11], out RS232TxBuffer[12]);
                    RS232TxBuffer[13] = 0x3B;
                    WordToHex(Frequency, out RS232TxBuffer[14], out RS232TxBuffer[15], out RS232TxBuffer[16], out RS232TxBuffer[17]);
                    RS232TxBuffer[18] = 0x3B;
                    ByteToHex(PulsLen, out RS232TxBuffer[19], out RS232TxBuffer[20]);
                    RS232TxBuffer[21] = 0x3B;
                    ByteToHex(CoorRead, out RS232TxBuffer[22], out RS232TxBuffer[23]);
                    RS232TxBuffer[24] = 0x3B;
                    RS232TxBuffer[25] = 0x03;
                    // Checksum covers bytes 0 to 25, everything before it.
                    CalcCRC(RS232TxBuffer, 26, out RS232TxBuffer[26], out RS232TxBuffer[27]);
                    // Nothing is written here; setting the count lets TXTimer_Tick start sending
                    // on its next tick.
                    NrBytesToSend = TXMessageLength;
                    RS232CommunicationState = CommunicationState.Read_Answer;
                    break;

                // ------------------  State 2 -------------------
                // read received data
                case CommunicationState.Read_Answer:
                    // Input larger than the buffer is thrown away and treated as an empty reply,
                    // so Read never writes past the 100-byte array.
                    if (RS232Port.BytesToRead > RS232BufferSize)
                    {
                        RS232Port.DiscardInBuffer();
                        Globals.CurrentRXMessageLength = 0;
                    }
                    else
                    {
                        // Reads whatever has arrived by this call; the length is checked only in
                        // the next state.
                        Globals.CurrentRXMessageLength = RS232Port.BytesToRead;
                        if (Globals.CurrentRXMessageLength > 0)
                        {
                            RS232Port.Read(RS232RxBuffer, 0, Globals.CurrentRXMessageLength);
                        }
                    }
                    RS232CommunicationState = CommunicationState.Analyse_Answer;
                    break;
                    
                // ------------------  State 3 -------------------
                // check if received date is ok
                case CommunicationState.Analyse_Answer:
                    // Computed over the first 44 buffer bytes whatever was received, so bytes left
                    // from an earlier reply can be included; the length test below rejects such
                    // frames.
                    CalcCRC(RS232RxBuffer, RXMessageLength-2, out CalcCRC_High, out CalcCRC_Low);
                    // On any mismatch the ShockwaveModule values keep their previous contents.
                    if (RS232RxBuffer[1] == 0x4F && Globals.CurrentRXMessageLength == RXMessageLength && CalcCRC_High == RS232RxBuffer[RXMessageLength - 2] && CalcCRC_Low == RS232RxBuffer[RXMessageLength - 1])
                    {
                        HexToByte(RS232RxBuffer[6], RS232RxBuffer[7], out ShockwaveModule.Inputs);
                        // These two lines invert bits 0 and 1 of Inputs and leave the other bits
                        // unchanged.
                        if ((ShockwaveModule.Inputs & 0x01) == 0) { ShockwaveModule.Inputs |= 0x01; } else { ShockwaveModule.Inputs &= 0xFE; }
                        if ((ShockwaveModule.Inputs & 0x02) == 0) { ShockwaveModule.Inputs |= 0x02; } else { ShockwaveModule.Inputs &= 0xFD; }
                        HexToByte(RS232RxBuffer[9], RS232RxBuffer[10], out ShockwaveModule.Current_Pressure);
                        HexToWord(RS232RxBuffer[12], RS232RxBuffer[13], RS232RxBuffer[14], RS232RxBuffer[15], out ShockwaveModule.ResistorHP1);
                        HexToWord(RS232RxBuffer[17], RS232RxBuffer[18], RS232RxBuffer[19], RS232RxBuffer[20], out ShockwaveModule.ResistorHP2);
                        HexToWord(RS232RxBuffer[22], RS232RxBuffer[23], RS232RxBuffer[24], RS232RxBuffer[25], out ShockwaveModule.Current_Shocks);
                        HexToByte(RS232RxBuffer[37], RS232RxBuffer[38], out ShockwaveModule.SwVersion);
                    }
                    // The next state is Sleep whether or not the reply was accepted.
                    RS232CommunicationState = CommunicationState.Sleep;
                    break;

                // ------------------  State 4 -------------------
                // go to sleep  
                case CommunicationState.Sleep:
                    // Sleep only spends one call idle before the next frame is built.
                    RS232CommunicationState = CommunicationState.Set_Parameters;
                    break;                
            }
        }

        //############################################################
        private static void TXTimer_Tick(object sender, EventArgs e)
        {
            // A chunk is written only when the driver's output queue is empty. For 28 bytes, five
            // ticks send offsets 0, 5, 10, 15 and 20 with 5 bytes each, and a sixth sends the last
            // 3 from offset 25.
            if (NrBytesToSend > 0 && RS232Port.BytesToWrite == 0)
            {
                if (NrBytesToSend >= NrBytesPerTime)
                {
                    RS232Port.Write(RS232TxBuffer, TXMessageLength - NrBytesToSend, NrBytesPerTime);
                    NrBytesToSend -= NrBytesPerTime;
                }
                else
                {
                    RS232Port.Write(RS232TxBuffer, TXMessageLength - NrBytesToSend, NrBytesToSend);
                    NrBytesToSend = 0;
                }
            }
        }

        //###############################################
        private static void ByteToHex(byte input, out byte bH, out byte bL)
        {
            // A byte shifted right by 4 is at most 15, so both nibbles stay in range for
            // NibleToHex.
            bH = Convert.ToByte(input >> 4);
            bL = Convert.ToByte(input & 0x0F);
            NibleToHex(ref bH);
            NibleToHex(ref bL);

        }

        //###############################################
        private static void HexToByte(byte bH, byte bL, out byte output)
        {
            output = 0;
            HexToNible(ref bH);
            HexToNible(ref bL);
            // Inverse of ByteToHex: '2','A' gives 0x2A.
            output = (byte)((bH << 4) | bL);
        }

        //###############################################
        private static void NibleToHex(ref byte data)
        {
            // 10 to 15 plus 55 gives 65 to 70 ('A' to 'F'); 0 to 9 plus 48 gives '0' to '9'. Only
            // uppercase letters are produced.
            if (data > 9)
            {
                data = (byte)(data + 55);
            }   
            else
            {
                data = (byte)(data + 48);
            }      
        }

        //###############################################
        private static void HexToNible(ref byte data)
        {
            // Accepts the uppercase digits NibleToHex produces; any byte at or above 0x41 is
            // treated as a letter.
            if (data >= 0x41 )
            {
                data = (byte)(data - 55);
            }
            else
            {
                data = (byte)(data - 48);
            }
        }

        //###############################################
        private static void WordToHex(int input, out byte b3, out byte b2, out byte b1, out byte b0)
        {
            // Masks keep the four nibbles of the low 16 bits; higher bits are dropped.
            b3 = Convert.ToByte((input & 0xF000) >> 12);
            b2 = Convert.ToByte((input & 0x0F00) >> 8);
            b1 = Convert.ToByte((input & 0x00F0) >> 4);
            b0 = Convert.ToByte(input & 0x000F);
            NibleToHex(ref b3);
            NibleToHex(ref b2);
            NibleToHex(ref b1);
            NibleToHex(ref b0);
        }

        //###############################################
        private static void HexToWord(byte b3, byte b2, byte b1, byte b0, out int output)
        {
            output = 0;
            HexToNible(ref b3);
            HexToNible(ref b2);
            HexToNible(ref b1);
            HexToNible(ref b0);
            // Shifts in one nibble at a time: "03E8" gives 0, 3, 14, 8, so the result is 0x03E8 =
            // 1000.
            output = b3 << 4;
            output = (output | b2) << 4;
            output = (output | b1) << 4;
            output = output | b0;
        }

        //###############################################
        static private void CalcCRC(byte[] input, int length, out byte bH, out byte bL)
        {
            // Plain byte sum, not a polynomial CRC; for these lengths the int total cannot
            // overflow.
            int sum = 0;
            for (int i = 0; i < length; i++)
            {
                sum = sum + input[i];
            }
            // Only the low 8 bits of the sum are kept, as two hex characters; a sum of 0x1A5
            // yields 'A','5'.
            bH = Convert.ToByte((sum & 0x00F0) >> 4);
            bL = Convert.ToByte(sum & 0x000F);
            NibleToHex(ref bH);
            NibleToHex(ref bL);
        }
    }
}
