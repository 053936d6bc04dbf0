/*
 * Maps each DM name to a parameter group number that fits in 16 bits, written in hex with its
 * decimal value in the trailing comment. The values are not ordered by DM index, so numeric order
 * and DM order differ.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum DiagnosticMessageParameterGroupNumber
    {
        DM1 = 0xFECA,  // 65226
        DM2 = 0xFECB,  // 65227
        DM3 = 0xFECC,  // 65228
        DM4 = 0xFECD,  // 65229
        DM5 = 0xFECE,  // 65230
        DM6 = 0xFECF,  // 65231
        /// <summary>
        /// DM7 sits between DM6 and DM8 by name but far below both in value, so a range check over
        /// 0xFECA to 0xFED4 misses it.
        /// </summary>
        DM7 = 0xE300,  // 58112
        DM8 = 0xFED0,  // 65232
        DM9 = 0xFED1,  // 65233
        DM10 = 0xFED2, // 65234
        DM11 = 0xFED3, // 65235
        DM12 = 0xFED4, // 65236
        /// <summary>
        /// From DM13 to DM19 values fall as the DM number rises, and DM20 to DM22 are out of order
        /// too (0xC200, 0xC100, 0xC300).
        /// </summary>
        DM13 = 0xDF00, // 57088
        DM14 = 0xD900, // 55552
        DM15 = 0xD800, // 55296
        DM16 = 0xD700, // 55040
        DM17 = 0xD600, // 54784
        DM18 = 0xD400, // 54272
        DM19 = 0xD300, // 54016
        DM20 = 0xC200, // 49664
        DM21 = 0xC100, // 49408
        DM22 = 0xC300, // 49920
        DM23 = 0xFDB5, // 64949
        DM24 = 0xFDB6, // 64950
        DM25 = 0xFDB7, // 64951
        DM26 = 0xFDB8, // 64952
        DM27 = 0xFD82, // 64898
        DM28 = 0xFD80, // 64896
        DM29 = 0x9E00, // 40448
        DM30 = 0xA400, // 41984
        DM31 = 0xA300, // 41728
        DM32 = 0xA200, // 41472
        DM33 = 0xA100, // 41216
        DM34 = 0xA000, // 40960
        DM35 = 0x9F00, // 40704
        /// <summary>
        /// DM36 to DM52 count down one step per DM, from 0xFD64 to 0xFD54.
        /// </summary>
        DM36 = 0xFD64, // 64868
        DM37 = 0xFD63, // 64867
        DM38 = 0xFD62, // 64866
        DM39 = 0xFD61, // 64865
        DM40 = 0xFD60, // 64864
        DM41 = 0xFD5F, // 64863
        DM42 = 0xFD5E, // 64862
        DM43 = 0xFD5D, // 64861
        DM44 = 0xFD5C, // 64860
        DM45 = 0xFD5B, // 64859
        DM46 = 0xFD5A, // 64858
        DM47 = 0xFD59, // 64857
        DM48 = 0xFD58, // 64856
        DM49 = 0xFD57, // 64855
        DM50 = 0xFD56, // 64854
        DM51 = 0xFD55, // 64853
        DM52 = 0xFD54, // 64852
        DM53 = 0xFCD1, // 64721
        DM54 = 0xFCD2, // 64722
        DM55 = 0xFCD3, // 64723
        DM56 = 0xFCC7, // 64711
        DM57 = 0xFCC6, // 64710
    }
}
