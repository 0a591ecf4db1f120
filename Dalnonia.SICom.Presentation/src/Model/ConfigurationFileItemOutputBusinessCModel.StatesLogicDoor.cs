/*
 * Exposes 16-bit fields of one item inside a configuration byte buffer kept by reference, so every
 * setter edits the caller's array in place. Thirty-two words, in address and item pairs, lie in
 * the 64 bytes from _Position. Sixteen state words lie in a 32-byte block whose offset depends on
 * _Total and _Counter. OperationLogicDoor packs a small value into bit _Counter of three 16-bit
 * masks further along the buffer. Values are read with BitConverter.ToUInt16 and written byte by
 * byte from BitConverter.GetBytes, so both sides use the machine's byte order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace Dalnonia.SICom.Presentation.Model
{
    public partial class ConfigurationFileItemOutputBusinessCModel
    {
        /// <summary>
        /// _Total is used only in the offset formulas, where it sets how far the state block and
        /// the masks lie from _Position.
        /// </summary>
        private int _Total;
        private byte[] _DataConfiguration;
        private int _Position;
        /// <summary>
        /// _Counter selects this item's 32-byte slot in the state region and its bit in each
        /// OperationLogicDoor mask. Only values 0 to 15 reach a bit.
        /// </summary>
        private int _Counter;

        /// <summary>
        /// Nothing is checked or copied. The arguments are stored as given, and every offset is
        /// recomputed on each access, so later changes to the buffer's contents are seen
        /// immediately.
        /// </summary>
        public ConfigurationFileItemOutputBusinessCModel(int total, byte[] dataConfiguration, int position,int counter)
        {
            _Total = total;
            TotalItems = total;
            _DataConfiguration = dataConfiguration;
            _Position = position;
            _Counter = counter;
        }
        #region State
        /// <summary>
        /// Address/item pair n (1 to 16) puts the address at _Position + 4(n - 1) and the item two
        /// bytes later. The sixteen pairs fill _Position to _Position + 63.
        /// </summary>
        internal ushort StateAdressOne
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position); }
            set
            {
                // Writing aux[0] and then aux[1] to the same two offsets that ToUInt16 reads keeps
                // get and set consistent in the machine's byte order.
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position] = aux[0];
                _DataConfiguration[_Position+1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +2, the second half of the first four-byte pair.
        /// </summary>
        internal ushort StateItemOne
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position+2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 2] = aux[0];
                _DataConfiguration[_Position + 2+1] = aux[1];
            }
        }

        /// <summary>
        /// State word n sits at _Position + 64 * (_Total - _Counter) + 32 * _Counter + 2(n - 1). If
        /// _Position equals base + 64 * _Counter, this reduces to base + 64 * _Total + 32 *
        /// _Counter: past all _Total 64-byte address blocks, into slot _Counter of the 32-byte
        /// state slots. Example: with base 0, _Total 4, _Counter 1 and _Position 64, StateOne is at
        /// 64 + 192 + 32 = 288, which is 256 + 32.
        /// </summary>
        internal ushort StateOne
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        internal ushort StateAdressTwo
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 4); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 4] = aux[0];
                _DataConfiguration[_Position + 4+1] = aux[1];
            }
        }

        /// <summary>
        /// Reads _Position + 6 (written as 4 + 2), the same two bytes its setter writes.
        /// </summary>
        internal ushort StateItemTwo
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 4 +2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 4 + 2] = aux[0];
                _DataConfiguration[_Position + 4 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Two bytes after StateOne. State words are packed back to back, while in the address
        /// region each state takes four bytes.
        /// </summary>
        internal ushort StateTwo
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 2 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 2 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 2 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Third pair: address at +8, item at +10.
        /// </summary>
        internal ushort StateAdressThree
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 8); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 8] = aux[0];
                _DataConfiguration[_Position + 8 + 1] = aux[1];
            }
        }

        internal ushort StateItemThree
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 8 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 8 + 2] = aux[0];
                _DataConfiguration[_Position + 8 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +4 in the state block; in the example above (_Position 64, _Total 4, _Counter 1)
        /// it is at 292.
        /// </summary>
        internal ushort StateThree
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 4 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 4 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 4 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        internal ushort StateAdressFour
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 12); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 12] = aux[0];
                _DataConfiguration[_Position + 12 + 1] = aux[1];
            }
        }

        internal ushort StateItemFour
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 12 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 12 + 2] = aux[0];
                _DataConfiguration[_Position + 12 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// A state's position is 2(n - 1) in the state block, while its address is 4(n - 1) in the
        /// address region. So StateFour at +6 pairs with StateAdressFour at +12.
        /// </summary>
        internal ushort StateFour
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 6 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 6 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 6 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Fifth pair: address at +16, item at +18.
        /// </summary>
        internal ushort StateAdressFive
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 16); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 16] = aux[0];
                _DataConfiguration[_Position + 16 + 1] = aux[1];
            }
        }

        internal ushort StateItemFive
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 16 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 16 + 2] = aux[0];
                _DataConfiguration[_Position + 16 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +8 in the state block, at 296 in the example.
        /// </summary>
        internal ushort StateFive
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 8 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 8 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 8 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Sixth pair: address at +20, item at +22.
        /// </summary>
        internal ushort StateAdressSix
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 20); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 20] = aux[0];
                _DataConfiguration[_Position + 20 + 1] = aux[1];
            }
        }

        internal ushort StateItemSix
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 20 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 20 + 2] = aux[0];
                _DataConfiguration[_Position + 20 + 2 + 1] = aux[1];
            }
        }

        internal ushort StateSix
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 10 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 10 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 10 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Seventh pair: address at +24, item at +26.
        /// </summary>
        internal ushort StateAdressSeven
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 24); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 24] = aux[0];
                _DataConfiguration[_Position + 24 + 1] = aux[1];
            }
        }

        internal ushort StateItemSeven
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 24 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 24 + 2] = aux[0];
                _DataConfiguration[_Position + 24 + 2 + 1] = aux[1];
            }
        }

        internal ushort StateSeven
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 12 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 12 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 12 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Eighth pair, at +28 and +30; it closes the first half of the 64-byte region.
        /// </summary>
        internal ushort StateAdressEight
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 28); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 28] = aux[0];
                _DataConfiguration[_Position + 28 + 1] = aux[1];
            }
        }

        internal ushort StateItemEight
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 28 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 28 + 2] = aux[0];
                _DataConfiguration[_Position + 28 + 2 + 1] = aux[1];
            }
        }

        internal ushort StateEight
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 14 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 14 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 14 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// The ninth pair starts the second half of the region at +32. While 0 &lt;= _Counter &lt;
        /// _Total, the state block begins at least 64 * _Total - 32 * (_Total - 1) = 32 * _Total +
        /// 32 bytes past _Position, which is at least 64. So the state block never overlaps these
        /// address bytes.
        /// </summary>
        internal ushort StateAdressNine
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 32); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 32] = aux[0];
                _DataConfiguration[_Position + 32 + 1] = aux[1];
            }
        }

        internal ushort StateItemNine
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 32 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 32 + 2] = aux[0];
                _DataConfiguration[_Position + 32 + 2 + 1] = aux[1];
            }
        }

        internal ushort StateNine
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 16 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 16 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 16 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Tenth pair: address at +36, item at +38.
        /// </summary>
        internal ushort StateAdressTen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 36); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 36] = aux[0];
                _DataConfiguration[_Position + 36 + 1] = aux[1];
            }
        }

        internal ushort StateItemTen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 36 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 36 + 2] = aux[0];
                _DataConfiguration[_Position + 36 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +18 in the state block: 64 + 192 + 32 + 18 = 306 in the example.
        /// </summary>
        internal ushort StateTen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 18 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 18 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 18 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Eleventh pair: address at +40, item at +42.
        /// </summary>
        internal ushort StateAdressEleven
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 40); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 40] = aux[0];
                _DataConfiguration[_Position + 40 + 1] = aux[1];
            }
        }

        internal ushort StateItemEleven
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 40 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 40 + 2] = aux[0];
                _DataConfiguration[_Position + 40 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +20 in the state block.
        /// </summary>
        internal ushort StateEleven
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 20 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 20 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 20 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Twelfth pair: address at +44, item at +46.
        /// </summary>
        internal ushort StateAdressTwelve
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 44); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 44] = aux[0];
                _DataConfiguration[_Position + 44 + 1] = aux[1];
            }
        }

        internal ushort StateItemTwelve
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 44 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 44 + 2] = aux[0];
                _DataConfiguration[_Position + 44 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +22 in the state block.
        /// </summary>
        internal ushort StateTwelve
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 22 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 22 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 22 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Thirteenth pair: address at +48, item at +50.
        /// </summary>
        internal ushort StateAdressThirteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 48); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 48] = aux[0];
                _DataConfiguration[_Position + 48 + 1] = aux[1];
            }
        }

        internal ushort StateItemThirteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 48 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 48 + 2] = aux[0];
                _DataConfiguration[_Position + 48 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +24 in the state block, matching StateAdressThirteen at +48.
        /// </summary>
        internal ushort StateThirteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 24 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 24 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 24 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Fourteenth pair: address at +52, item at +54.
        /// </summary>
        internal ushort StateAdressFourteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 52); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 52] = aux[0];
                _DataConfiguration[_Position + 52 + 1] = aux[1];
            }
        }

        internal ushort StateItemFourteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 52 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 52 + 2] = aux[0];
                _DataConfiguration[_Position + 52 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +26 in the state block.
        /// </summary>
        internal ushort StateFourteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 26 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 26 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 26 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Fifteenth pair: address at +56, item at +58.
        /// </summary>
        internal ushort StateAdressFifteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 56); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 56] = aux[0];
                _DataConfiguration[_Position + 56 + 1] = aux[1];
            }
        }

        internal ushort StateItemFifteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 56 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 56 + 2] = aux[0];
                _DataConfiguration[_Position + 56 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +28 in the state block.
        /// </summary>
        internal ushort StateFifteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 28 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 28 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 28 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }

        /// <summary>
        /// Last pair, at +60 and +62; its item word ends at _Position + 63, the final byte of this
        /// item's address region.
        /// </summary>
        internal ushort StateAdressSixteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 60); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 60] = aux[0];
                _DataConfiguration[_Position + 60 + 1] = aux[1];
            }
        }

        internal ushort StateItemSixteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 60 + 2); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 60 + 2] = aux[0];
                _DataConfiguration[_Position + 60 + 2 + 1] = aux[1];
            }
        }

        /// <summary>
        /// Offset +30, the last word of the 32-byte slot. Under the base + 64 * _Counter layout,
        /// the slot for _Counter + 1 starts right after it.
        /// </summary>
        internal ushort StateSixteen
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position + 30 + 64 * (_Total - _Counter) + 32 * _Counter); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 30 + 64 * (_Total - _Counter) + 32 * _Counter] = aux[0];
                _DataConfiguration[_Position + 30 + 64 * (_Total - _Counter) + 32 * _Counter + 1] = aux[1];
            }
        }
        
        #endregion

        /// <summary>
        /// The three masks are at _Position + 64 * (_Total - _Counter) + 32 * _Total, and at + 2
        /// and + 4 from there. Under the base + 64 * _Counter layout, that is base + 96 * _Total
        /// for every _Counter, so items with one base share the same six bytes and each owns bit
        /// _Counter. Example: with _Total 4, _Counter 1 and _Position 64, the masks start at 64 +
        /// 192 + 128 = 384, which is 96 * 4.
        /// </summary>
        internal int OperationLogicDoor
        {
            get
            {
                BitArray w;
                BitArray x;
                BitArray y;

                // Each word is turned back into its two bytes and then into a 16-bit BitArray,
                // where index i is bit i counted from the low bit of the first byte.
                w = new BitArray(BitConverter.GetBytes(BitConverter.ToUInt16(_DataConfiguration, _Position + 64 * (_Total - _Counter) + _Total * 32)));
                x = new BitArray(BitConverter.GetBytes(BitConverter.ToUInt16(_DataConfiguration, _Position + 64 * (_Total - _Counter) + _Total * 32 + 2)));
                y = new BitArray(BitConverter.GetBytes(BitConverter.ToUInt16(_DataConfiguration, _Position + 64 * (_Total - _Counter) + _Total * 32 + 4)));


                // A counter above 15 has no bit in a 16-bit mask, so it reads as 1. The masks are
                // still read first, so their offsets must lie inside the buffer. A negative
                // _Counter reaches the indexer below and throws ArgumentOutOfRangeException.
                if (_Counter > 15)
                {
                    return 1;
                }
                else if (w[_Counter] == true)
                {
                    // The checks run w, then x, then y, so when several bits are set the first one
                    // wins: bits set in both w and y give 3, not 2.
                    return 3;
                }
                else if (x[_Counter] == true)
                {
                    // Reached only when the w bit is clear.
                    return 4;
                }
                else if (y[_Counter] == true)
                {
                    // Reached only when the w and x bits are both clear.
                    return 2;
                }

                // No bit set in any mask means 1. The setter writes this same state for 0 or 1, so
                // the getter never returns 0.
                return 1;
            }
            // Reads the current masks first so that the other fifteen bits of each mask are kept;
            // only bit _Counter changes.
            set
            {
                BitArray w;
                BitArray x;
                BitArray y;

                w = new BitArray(BitConverter.GetBytes(BitConverter.ToUInt16(_DataConfiguration, _Position + 64 * (_Total - _Counter) + _Total * 32)));
                x = new BitArray(BitConverter.GetBytes(BitConverter.ToUInt16(_DataConfiguration, _Position + 64 * (_Total - _Counter) + _Total * 32 + 2)));
                y = new BitArray(BitConverter.GetBytes(BitConverter.ToUInt16(_DataConfiguration, _Position + 64 * (_Total - _Counter) + _Total * 32 + 4)));

                

                // Values 0 and 1 clear all three bits. Values 2, 3 and 4 set one bit each, in y, w
                // and x respectively, and clear the other two, and the getter maps each back to
                // the same number. Any other value matches no case and leaves the bits as read.
                if (_Counter < 16)
                {
                    switch (value)
                    {
                        case 0:
                        case 1:
                            w[_Counter] = false;
                            x[_Counter] = false;
                            y[_Counter] = false;
                            break;

                        case 2:
                            w[_Counter] = false;
                            x[_Counter] = false;
                            y[_Counter] = true;
                            break;

                        case 3:
                            w[_Counter] = true;
                            x[_Counter] = false;
                            y[_Counter] = false;
                            break;

                        case 4:
                            w[_Counter] = false;
                            x[_Counter] = true;
                            y[_Counter] = false;
                            break;
                    }
                }

                byte[] wBytes;
                byte[] xBytes;
                byte[] yBytes;

                wBytes = new byte[2];
                xBytes = new byte[2];
                yBytes = new byte[2];

                // A 16-bit BitArray copies into exactly two bytes, low bits first, which reverses
                // how it was built from the buffer.
                w.CopyTo(wBytes, 0);
                x.CopyTo(xBytes, 0);
                y.CopyTo(yBytes, 0);

                // All six bytes are written back even when _Counter is 16 or more or the value
                // matched no case. In those cases the bytes hold exactly what was read, so the
                // buffer ends up with the same contents.
                _DataConfiguration[_Position + 64 * (_Total - _Counter) + _Total * 32] = wBytes[0];
                _DataConfiguration[_Position + 64 * (_Total - _Counter) + _Total * 32 + 1] = wBytes[1];
                _DataConfiguration[_Position + 64 * (_Total - _Counter) + _Total * 32 + 2] = xBytes[0];
                _DataConfiguration[_Position + 64 * (_Total - _Counter) + _Total * 32 + 3] = xBytes[1];
                _DataConfiguration[_Position + 64 * (_Total - _Counter) + _Total * 32 + 4] = yBytes[0];
                _DataConfiguration[_Position + 64 * (_Total - _Counter) + _Total * 32 + 5] = yBytes[1];
            }
        }
    }
}
