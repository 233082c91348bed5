/*
 * Holds the shock module's shared state as public static fields and, in
 * HandleShockwaveModuleState, turns it into valve, pressure and counter outputs. Each call
 * classifies both outputs from ResistorHP1 and ResistorHP2 and reads two button bits from Inputs.
 * It starts or stops a handpiece on a button's rising edge, and stops it when its output
 * disappears or the shock limit is reached. It then sets the valves, Actual_Pressure, CountEnable
 * and Globals.TreatmentRunning for the active handpiece, and a few calls after a stop it adds the
 * shocks given to the XmlData counters. The method never writes Inputs, the resistor readings or
 * Current_Shocks; it acts on whatever they hold when called.
 */
using System;
using System.Collections.Generic;

namespace Shockmaster
{
    static public class ShockwaveModule    // declaration of class
    {
        // Variablen (Daten) -- Zustände / Eingänge / Ausgänge
        static public bool Valve1 = false;                          // Valve1-------------------- (Zustand :bool)
        static public bool Valve2 = false;                          // Valve2-------------------- (Zustand: :bool)
        static public bool Compressor = true;                       // Compressor---------------- (Zustand :bool)
        /// <summary>
        /// The method only ever sets this to true, when a start is requested while the shock count
        /// is at its limit.
        /// </summary>
        static public bool ResetPulses = false;                     // Reset Pulses (...)-------- (Zustand :bool)
        /// <summary>
        /// Written only by the valve switch at the end of each call, so the button handling reads
        /// the previous call's state: false means no handpiece was running.
        /// </summary>
        static public bool CountEnable = false;                     // Zähler erhöhen-------------------- (Funktion :bool) 

        // variablen: Default-Werte für Schockwellenphysiotherapiegerät 
        static public byte Pressure_default = 15;                   // Druck-Wert [bar]*10------------ (Voreinstellungen :int)
        static public int Shocks_default = 2000;                    // Schocks:----------------------- (Voreinstellungen :int)     
        static public int Frequency_default = 80;                   // Frequenz [Hz]------------------ (Voreinstellungen :int)
        static public ushort Applicator_default = 1;                // Applikator--------------------- (Voreinstellungen :int)

        // variablen: Max-Werte für Schockwellenphysiotherapiegerät 
        static public byte Pressure_Standard_Max = 50;
        static public byte Pressure_Vactor_Max = 50;
        /// <summary>
        /// Static initializers run in textual order, so this copy of Pressure_Standard_Max works
        /// only while it stays below that field; moved above, it would read 0.
        /// </summary>
        static public byte Pressure_Max = Pressure_Standard_Max;    //===== Druck-Wert [bar]---------------------- (MAX-Werte :int, default Standard )
        static public int Set_Shocks_Max = 9900;                    //===== Schock-Anzahl, der Maximalwert--------- (MAX-Werte: :int)
        static public int Freq_Standard_Max = 210;
        static public int Freq_Vactor_Max = 350;
        /// <summary>
        /// Same ordering rule as Pressure_Max: Freq_Standard_Max must be initialized first.
        /// </summary>
        static public int Frequency_Max = Freq_Standard_Max;        //===== Frequenz-Wert [Hz]-------------------- (MAX-Werte :int, default Standard )

        // variablen mit Istwerten:
        static public byte Set_Pressure = Pressure_default;         //===== Druck-Wert-eingestellt [bar]------------------- (Istwerte: :int)
        static public byte Actual_Pressure = 0;
        /// <summary>
        /// A value of -1 turns off the shock-limit check used throughout
        /// HandleShockwaveModuleState.
        /// </summary>
        static public int Set_Shocks = Shocks_default;              //===== Schock-Anzahl, die man einstellen kann--------- (Istwerte: :int) 
        static public int Frequency = Frequency_default;            //==== Frequenz-Wert------------------------------------ (Istwerte: :int)
        /// <summary>
        /// Translates Set_Pressure into Actual_Pressure for Standard outputs only; Vactor outputs
        /// use Set_Pressure unchanged. Examples: 15 gives 14, 35 gives 35, 40 gives 41, 50 gives
        /// 50.
        /// </summary>
        static public Dictionary<byte, byte> Compensated_pressures = new Dictionary<byte, byte>()
        {
            {10,11},
            {11,12},
            {12,12},
            {13,13},
            {14,13},
            {15,14},
            {16,15},
            {17,16},
            {18,17},
            {19,18},
            {20,18},
            {21,19},
            {22,20},
            {23,21},
            {24,23},
            {25,24},
            {26,25},
            {27,26},
            {28,27},
            {29,28},
            {30,29},
            {31,30},
            {32,31},
            {33,32},
            {34,33},
            {35,35},
            {36,36},
            {37,37},
            {38,38},
            {39,39},
            {40,41},
            {41,42},
            {42,43},
            {43,44},
            {44,45},
            {45,46},
            {46,47},
            {47,48},
            {48,49},
            {49,50},
            {50,50},
          };

        // variablen zur Behandlung von internen Berechnungen:

        // variablen: parameters of waveform:
        static public byte PulsLen = 17;                            // Pulsslänge [1/11kHz]--------------- (Waveform)

        // variablen: interne interne Zähler:
        static public byte CoorRead = 0;                            //-----------------------------------
        
        // variablen für Zwischenspeichern:
        static public byte Inputs = 0;                              // Zwischenspeichern (  5.2 )--(interne Variable Input_buffer:int)
        static public byte Current_Pressure = 0;
        static public int ResistorHP1 = 0;                          // Zwischenspeichern (  5.2 )------- (interne Variable :inth)
        static public int ResistorHP2 = 0;                          // Zwischenspeichern (  5.2 )------- (interne Variable :inth)
        /// <summary>
        /// Compared with Set_Shocks for the limit; a value of 65535 counts as the limit reached
        /// even when Set_Shocks is -1.
        /// </summary>
        static public int Current_Shocks = 0;                       // Zwischenspeichern (  5.2 )------- current_shocks_null_value 
        static public byte SwVersion = 0;                           // Version in 00.00.00.00 ?--------- (interne Variable :int)
        static public Output_Connected_HP Output_1 = Output_Connected_HP.None;
        static public Output_Connected_HP Output_2 = Output_Connected_HP.None;

        /// <summary>
        /// The handpiece that drives valves and pressure; at most one is active at a time.
        /// </summary>
        static public Active_Handpiece Current_Active_Handpiece = Active_Handpiece.None;
        /// <summary>
        /// Current and previous button states form a rising-edge detector; the previous values are
        /// saved at the end of each call.
        /// </summary>
        static private bool CurrentHPbuttonState_1 = false;
        static private bool CurrentHPbuttonState_2 = false;
        static private bool PreviousHPbuttonState_1 = false;
        static private bool PreviousHPbuttonState_2 = false;
        /// <summary>
        /// Set when a start needs a soft reset first; the handpiece becomes active only in a later
        /// call in which Current_Shocks reads 0.
        /// </summary>
        static private bool Start_HP1_Pending = false;
        static private bool Start_HP2_Pending = false;
        /// <summary>
        /// Shock count at the moment the handpiece started; subtracted from Current_Shocks to get
        /// the shocks to add to the stored counters.
        /// </summary>
        static public int ShockCounter_At_HP1_Start_Trig = 0;
        static public int ShockCounter_At_HP2_Start_Trig = 0;

        /// <summary>
        /// While true, the counter flush for that handpiece is waiting and new button presses for
        /// it are ignored.
        /// </summary>
        static public bool Update_ShockCounter_HP1_Pending = false;
        static public bool Update_ShockCounter_HP2_Pending = false;
        /// <summary>
        /// Counts calls since the flush was scheduled; the flush runs when it reaches 5.
        /// </summary>
        static private int Update_ShockCounter_HP1_Delay = 0;
        static private int Update_ShockCounter_HP2_Delay = 0;
        /// <summary>
        /// Overwritten by each flush, so it holds only the most recent handpiece's delta.
        /// </summary>
        static public int Delta_Shocks = 0;

        static public bool ParamSave_Pending = false;

        // enums
        public enum Output_Connected_HP
        {
            None,
            Standard,
            Vactor,
        }
        public enum Active_Handpiece
        {
            None,
            Handpiece_1,
            Handpiece_2,
        }

        /// <summary>
        /// Meant to be called repeatedly; each call is one pass of the state machine, and delays
        /// such as the counter flush are counted in calls.
        /// </summary>
        static public void HandleShockwaveModuleState()
        {
            // determine which output is connected
            if (ResistorHP1 > 800)
            {
                // Readings above 800 mean nothing is connected, below 300 a Vactor and 300 to 800
                // inclusive a Standard handpiece; for example, 500 gives Standard and 250 gives
                // Vactor.
                Output_1 = ShockwaveModule.Output_Connected_HP.None;
            }
            else if (ResistorHP1 < 300)
            {
                Output_1 = ShockwaveModule.Output_Connected_HP.Vactor;
            }
            else
            {
                Output_1 = ShockwaveModule.Output_Connected_HP.Standard;
            }

            if (ResistorHP2 > 800)
            {
                Output_2 = ShockwaveModule.Output_Connected_HP.None;
            }
            else if (ResistorHP2 < 300)
            {
                Output_2 = ShockwaveModule.Output_Connected_HP.Vactor;
            }
            else
            {
                Output_2 = ShockwaveModule.Output_Connected_HP.Standard;
            }


            // Bit 0 of Inputs is button 1 and bit 1 is button 2.
            if ((Inputs & 0b00000001) == 0b00000001)
            {
                CurrentHPbuttonState_1 = true;
            }
            else
            {
                CurrentHPbuttonState_1 = false;
            }

            if ((Inputs & 0b00000010) == 0b00000010)
            {
                CurrentHPbuttonState_2 = true;
            }
            else
            {
                CurrentHPbuttonState_2 = false;
            }


            // count shocks
            if (Start_HP1_Pending && Current_Shocks == 0)
            {
                // Completes a deferred start once the soft reset has brought the count to 0. The
                // HP2 check runs second, so if both starts are pending, handpiece 2 wins.
                Start_HP1_Pending = false;
                Current_Active_Handpiece = ShockwaveModule.Active_Handpiece.Handpiece_1;
            }
            if (Start_HP2_Pending && Current_Shocks == 0)
            {
                Start_HP2_Pending = false;
                Current_Active_Handpiece = ShockwaveModule.Active_Handpiece.Handpiece_2;
            }


            // process input HP1
            if (CurrentHPbuttonState_1 & !PreviousHPbuttonState_1 & !Update_ShockCounter_HP1_Pending && Globals.EnableStartStopTrig)
            {
                // Reached only on a rising edge of button 1, with no flush pending for it and
                // Globals.EnableStartStopTrig set.
                if (!CountEnable)
                {
                    // && binds tighter than ||, so this reads (count >= limit and limit != -1) or
                    // count == 65535. With Set_Shocks 2000 and Current_Shocks 2000 a reset is
                    // requested; with Set_Shocks -1 and Current_Shocks 5000 the handpiece starts
                    // at once.
                    if (Current_Shocks >= Set_Shocks && Set_Shocks != -1 || Current_Shocks == 65535)
                    {
                        ResetPulses = true; // soft reset

                        // Handpiece 1 stays inactive here; the pending check at the top of a later
                        // call activates it.
                        Start_HP1_Pending = true; // trigger start after softreset
                    }
                    else
                    {
                        Current_Active_Handpiece = ShockwaveModule.Active_Handpiece.Handpiece_1;
                    }

                    // A new start cancels any earlier request to save parameters.
                    ParamSave_Pending = false;

                    // reset for detection of not going to 0 after treatment
                    if (Current_Shocks >= Set_Shocks && Set_Shocks != -1 || Current_Shocks == 65535)
                    {
                        // After a soft reset the handpiece only activates at count 0, so the
                        // baseline is 0; otherwise it is the count now, for example 300.
                        ShockCounter_At_HP1_Start_Trig = 0;
                    }
                    else
                    {
                        ShockCounter_At_HP1_Start_Trig = Current_Shocks;
                    }
                }
                else if(CountEnable && Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_1)
                {
                    // Pressing the button of the running handpiece stops it and schedules the
                    // flush. A press on the other handpiece while one is running matches neither
                    // branch and is ignored.
                    Update_ShockCounter_HP1_Pending = true;
                    Update_ShockCounter_HP1_Delay = 0;

                    Current_Active_Handpiece = ShockwaveModule.Active_Handpiece.None;
                }
                
            }

            // process input HP2
            if (CurrentHPbuttonState_2 & !PreviousHPbuttonState_2 & !Update_ShockCounter_HP2_Pending && Globals.EnableStartStopTrig)
            {
                // Mirrors the HP1 handling for bit 1. If both buttons rise in the same idle call,
                // both branches run with CountEnable false, and handpiece 2 ends up active.
                if (!CountEnable)
                {
                    if (Current_Shocks >= Set_Shocks && Set_Shocks != -1 || Current_Shocks == 65535)
                    {
                        ResetPulses = true; // soft reset

                        Start_HP2_Pending = true; // trigger start after softreset
                    }
                    else
                    {
                        Current_Active_Handpiece = ShockwaveModule.Active_Handpiece.Handpiece_2;
                    }

                    ParamSave_Pending = false;

                    // reset for detection of not going to 0 after treatment
                    if (Current_Shocks >= Set_Shocks && Set_Shocks != -1 || Current_Shocks == 65535)
                    {
                        ShockCounter_At_HP2_Start_Trig = 0;
                    }
                    else
                    {
                        ShockCounter_At_HP2_Start_Trig = Current_Shocks;
                    }
                }
                else if (CountEnable && Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_2)
                {
                    Update_ShockCounter_HP2_Pending = true;
                    Update_ShockCounter_HP2_Delay = 0;

                    Current_Active_Handpiece = ShockwaveModule.Active_Handpiece.None;
                }
            }

            // manager to take HP out of use
            if(Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_1 && Output_1 == ShockwaveModule.Output_Connected_HP.None)
            {
                // The active handpiece's output reads as disconnected, so it is stopped and its
                // shocks are flushed. Because this runs before the switch, the switch never sees
                // an active handpiece on an output classified as None.
                Update_ShockCounter_HP1_Pending = true;
                Update_ShockCounter_HP1_Delay = 0;

                Current_Active_Handpiece = ShockwaveModule.Active_Handpiece.None;
            }
            if (Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_2 && Output_2 == ShockwaveModule.Output_Connected_HP.None)
            {
                Update_ShockCounter_HP2_Pending = true;
                Update_ShockCounter_HP2_Delay = 0;

                Current_Active_Handpiece = ShockwaveModule.Active_Handpiece.None;
            }


            // manager for treatment end since maximum shocks have been reached
            if (Current_Shocks >= Set_Shocks && Set_Shocks != -1 || Current_Shocks == 65535)
            {
                // At the shock limit, the running handpiece gets a flush scheduled and is then
                // deactivated. While a soft reset is pending, the count is still at the limit, so
                // the handpiece stays None until the count reads 0.
                if (Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_1)
                {
                    Update_ShockCounter_HP1_Pending = true;
                    Update_ShockCounter_HP1_Delay = 0;
                }
                if (Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_2)
                {
                    Update_ShockCounter_HP2_Pending = true;
                    Update_ShockCounter_HP2_Delay = 0;
                }

                Current_Active_Handpiece = ShockwaveModule.Active_Handpiece.None;
            }


            // give valves input to device
            switch (Current_Active_Handpiece)
            {
                // With no handpiece active, pressure is 0, both valves are closed and counting
                // stops.
                case ShockwaveModule.Active_Handpiece.None:
                    Actual_Pressure = 0;
                    CountEnable = false;
                    Globals.TreatmentRunning = false;
                    Valve1 = false;
                    Valve2 = false;
                    break;
                case ShockwaveModule.Active_Handpiece.Handpiece_1:
                    if (Output_1 == ShockwaveModule.Output_Connected_HP.Standard)
                    {
                        // Standard output: the pressure goes through Compensated_pressures.
                        // Fade-in uses key 10, giving 11. Any Set_Pressure outside 10 to 50 makes
                        // the indexer throw KeyNotFoundException.
                        if(Globals.FadeInStart)
                        {
                            Actual_Pressure = Compensated_pressures[10];
                        }
                        else
                        {
                            Actual_Pressure = Compensated_pressures[Set_Pressure];
                        }
                    }
                    else if (Output_1 == ShockwaveModule.Output_Connected_HP.Vactor)
                    { 
                        // Vactor output: no table; fade-in uses 10 directly, otherwise
                        // Set_Pressure unchanged.
                        if (Globals.FadeInStart)
                        { 
                            Actual_Pressure = 10;
                        }
                        else
                        {
                            Actual_Pressure = Set_Pressure;
                        }
                    }
                    CountEnable = true;
                    Globals.TreatmentRunning = true;
                    // Each handpiece opens only its own valve: Valve1 for handpiece 1, Valve2 for
                    // handpiece 2.
                    Valve1 = true;
                    Valve2 = false;
                    break;
                case ShockwaveModule.Active_Handpiece.Handpiece_2:
                    if (Output_2 == ShockwaveModule.Output_Connected_HP.Standard)
                    {
                        // Same pressure choice as handpiece 1, based on Output_2.
                        if (Globals.FadeInStart)
                        {
                            Actual_Pressure = Compensated_pressures[10];
                        }
                        else
                        {
                            Actual_Pressure = Compensated_pressures[Set_Pressure];
                        }
                    }
                    else if (Output_2 == ShockwaveModule.Output_Connected_HP.Vactor)
                    {
                        if (Globals.FadeInStart)
                        {
                            Actual_Pressure = 10;
                        }
                        else
                        {
                            Actual_Pressure = Set_Pressure;
                        }
                    }
                    CountEnable = true;
                    Globals.TreatmentRunning = true;
                    Valve1 = false;
                    Valve2 = true;
                    break;
            }


            // determine waveform AFTER determining at which output which pressure needs to be set
            if ((Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_1 && Output_1 == ShockwaveModule.Output_Connected_HP.Standard) || (Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_2 && Output_2 == ShockwaveModule.Output_Connected_HP.Standard)) // Front Standard output in use
            {
                // Both output types set 14. With no handpiece active, PulsLen keeps whatever value
                // it last had.
                PulsLen = 14;
            }
            if ((Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_1 && Output_1 == ShockwaveModule.Output_Connected_HP.Vactor) || (Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_2 && Output_2 == ShockwaveModule.Output_Connected_HP.Vactor)) // Front Vactor output in use
            {
                PulsLen = 14; // (low pressure, but still applicable, )
            }

            // update counters in XML
            if(Update_ShockCounter_HP1_Pending)
            {
                // The delay also increments in the call that scheduled the flush. Scheduled in
                // call N, it reads 1 there and reaches 5 in call N+4, where the flush runs.
                Update_ShockCounter_HP1_Delay++;
            }
            if(Update_ShockCounter_HP1_Delay >= 5)
            {
                Update_ShockCounter_HP1_Pending = false;
                Update_ShockCounter_HP1_Delay = 0;

                // Shocks given since the start; for example, a start at 300 and a stop at 1250
                // give 950.
                Delta_Shocks = (Current_Shocks - ShockCounter_At_HP1_Start_Trig);

                // The output type is read at flush time. If the handpiece was unplugged, Output_1
                // is None, and only the two device counters receive the delta.
                if (Output_1 == ShockwaveModule.Output_Connected_HP.Standard)
                {
                    try
                    {
                        // If the addition throws OverflowException, this counter is left as it was
                        // and the remaining counters still update.
                        XmlData.XMLParameters.Params[0].HandpieceCounter1 = XmlData.XMLParameters.Params[0].HandpieceCounter1 + Delta_Shocks;
                    }
                    catch(OverflowException) { }
                }
                else if (Output_1 == ShockwaveModule.Output_Connected_HP.Vactor)
                {
                    try
                    {
                        XmlData.XMLParameters.Params[0].VactorCounter = XmlData.XMLParameters.Params[0].VactorCounter + Delta_Shocks;
                    }
                    catch (OverflowException) { }
                }
                
                try
                {
                    // The delta goes into both the resettable and the non-resettable device
                    // counter.
                    XmlData.XMLParameters.Params[0].DeviceCounter = XmlData.XMLParameters.Params[0].DeviceCounter + Delta_Shocks;
                }
                catch (OverflowException) { }

                try
                {
                    XmlData.XMLNonResettableParameters.Params[0].DeviceCounter = XmlData.XMLNonResettableParameters.Params[0].DeviceCounter + Delta_Shocks;
                }
                catch (OverflowException) { }

                // Raised after every flush; a later button start clears it again.
                ParamSave_Pending = true;
            }
            if (Update_ShockCounter_HP2_Pending)
            {
                Update_ShockCounter_HP2_Delay++;
            }
            if(Update_ShockCounter_HP2_Delay >= 5)
            {
                Update_ShockCounter_HP2_Pending = false;
                Update_ShockCounter_HP2_Delay = 0;

                // Same flush for handpiece 2; VactorCounter is shared by both outputs.
                Delta_Shocks = (Current_Shocks - ShockCounter_At_HP2_Start_Trig);

                if (Output_2 == ShockwaveModule.Output_Connected_HP.Standard)
                {
                    try
                    {
                        XmlData.XMLParameters.Params[0].HandpieceCounter2 = XmlData.XMLParameters.Params[0].HandpieceCounter2 + Delta_Shocks;
                    }
                    catch (OverflowException) { }
                }
                else if (Output_2 == ShockwaveModule.Output_Connected_HP.Vactor)
                {
                    try
                    {
                        XmlData.XMLParameters.Params[0].VactorCounter = XmlData.XMLParameters.Params[0].VactorCounter + Delta_Shocks;
                    }
                    catch (OverflowException) { }
                }

                try
                {
                    XmlData.XMLParameters.Params[0].DeviceCounter = XmlData.XMLParameters.Params[0].DeviceCounter + Delta_Shocks;
                }
                catch (OverflowException) { }

                try
                {
                    XmlData.XMLNonResettableParameters.Params[0].DeviceCounter = XmlData.XMLNonResettableParameters.Params[0].DeviceCounter + Delta_Shocks;
                }
                catch (OverflowException) { }

                ParamSave_Pending = true;
            }

            // Saved last so the next call's rising-edge test compares against this call's button
            // states.
            PreviousHPbuttonState_1 = CurrentHPbuttonState_1;
            PreviousHPbuttonState_2 = CurrentHPbuttonState_2;
        }
    }
}
