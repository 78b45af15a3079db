//
// MonsterSpecies Extension
//
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Each species is described by an int bit set: bits 0 to 4 and 5 to 8 pick the body kind, bit 9
/// marks a baby, bits 10 to 14 pick an equipment variant, and bits 15 and 16 give the sex. The
/// composite masks below group these bits so that a single AND can test a whole group.
/// </summary>
public static class MonsterSpeciesExt {
    /// <summary>
    /// Each constant is a distinct single bit, so flags combine with | without colliding;
    /// renumbering a bit changes every combination stored in kFlags and every hex value that
    /// GetMonsterIdFromFlag logs.
    /// </summary>
    public const int WORM       = 1 << 0;
    public const int FROG       = 1 << 1;
    public const int DEBU       = 1 << 2;
    public const int KAIJU      = 1 << 3;
    public const int NATIVE     = 1 << 4;
    public const int ELEPHANT   = 1 << 5;
    public const int KAZE       = 1 << 6;
    public const int SNAIL      = 1 << 7;
    public const int TOKAGE     = 1 << 8;
    public const int BABY       = 1 << 9;
    public const int WING       = 1 << 10;
    public const int FANG       = 1 << 11;
    public const int TAIL       = 1 << 12;
    public const int HORN       = 1 << 13;
    public const int WHITE      = 1 << 14;
    public const int MALE       = 1 << 15;
    public const int FEMALE     = 1 << 16;
    /// <summary>
    /// NORMAL is bits 0 to 4, value 0x1F, the five kinds that are not in WEATHER.
    /// </summary>
    public const int NORMAL     = WORM | FROG | KAIJU | NATIVE | DEBU;
    /// <summary>
    /// WEATHER is bits 5 to 8, value 0x1E0; IsWeather tests against it, and GetEquippedMonsterId
    /// uses that test to return these kinds unchanged.
    /// </summary>
    public const int WEATHER    = ELEPHANT | KAZE | SNAIL | TOKAGE;
    /// <summary>
    /// SEX is bits 15 and 16, value 0x18000; every entry in kFlags carries exactly one of the two.
    /// </summary>
    public const int SEX        = MALE | FEMALE;
    /// <summary>
    /// EQUIPMENT is bits 10 to 14, value 0x7C00; each entry in kFlags has at most one of these
    /// bits, and GetEquippedMonsterId clears the whole mask before adding one, so equipment is
    /// replaced rather than stacked.
    /// </summary>
    public const int EQUIPMENT  = WING | FANG | TAIL | HORN | WHITE;

    /// <summary>
    /// Maps each species to its bit set: one kind bit, one sex bit, optionally BABY (only together
    /// with the four weather kinds), and optionally one equipment bit. Every method below indexes
    /// this dictionary directly, so a species absent from it throws KeyNotFoundException.
    /// GetMonsterIdFromFlag returns the first pair whose value matches, so it relies on each bit
    /// set appearing only once here.
    /// </summary>
    static readonly Dictionary<MonsterSpecies, int> kFlags = new Dictionary<MonsterSpecies, int> {
        { MonsterSpecies.WORM_M,         MALE | WORM     },
        { MonsterSpecies.WORM_F,         FEMALE | WORM   },

        { MonsterSpecies.FROG_M,         MALE | FROG     },
        { MonsterSpecies.FROG_F,         FEMALE | FROG   },

        { MonsterSpecies.KAIJU_M,        MALE | KAIJU    },
        { MonsterSpecies.KAIJU_F,        FEMALE | KAIJU  },

        { MonsterSpecies.DEBU_M,         MALE | DEBU     },
        { MonsterSpecies.DEBU_F,         FEMALE | DEBU   },

        { MonsterSpecies.NATIVE_M,       MALE | NATIVE   },
        { MonsterSpecies.NATIVE_F,       FEMALE | NATIVE },

        { MonsterSpecies.SNAIL_M,        MALE | SNAIL    },
        { MonsterSpecies.SNAIL_F,        FEMALE | SNAIL  },

        { MonsterSpecies.ELEPHANT_M,     MALE | ELEPHANT },
        { MonsterSpecies.ELEPHANT_F,     FEMALE | ELEPHANT },

        { MonsterSpecies.KAZE_M,         MALE | KAZE     },
        { MonsterSpecies.KAZE_F,         FEMALE | KAZE   },

        { MonsterSpecies.TOKAGE_M,       MALE | TOKAGE   },
        { MonsterSpecies.TOKAGE_F,       FEMALE | TOKAGE },

        { MonsterSpecies.SNAIL_BABY_M,   MALE | SNAIL | BABY },
        { MonsterSpecies.SNAIL_BABY_F,   FEMALE | SNAIL | BABY },

        { MonsterSpecies.ELEPHANT_BABY_M, MALE | ELEPHANT | BABY },
        { MonsterSpecies.ELEPHANT_BABY_F, FEMALE | ELEPHANT | BABY },

        { MonsterSpecies.KAZE_BABY_M,    MALE | KAZE | BABY },
        { MonsterSpecies.KAZE_BABY_F,    FEMALE | KAZE | BABY },

        { MonsterSpecies.TOKAGE_BABY_M,  MALE | TOKAGE | BABY },
        { MonsterSpecies.TOKAGE_BABY_F,  FEMALE | TOKAGE | BABY },

        
        { MonsterSpecies.WORM_M_HANE,     WING | MALE | WORM },
        { MonsterSpecies.WORM_F_HANE,     WING | FEMALE | WORM },

        { MonsterSpecies.FROG_M_HANE,     WING | MALE | FROG },
        { MonsterSpecies.FROG_F_HANE,     WING | FEMALE | FROG },

        { MonsterSpecies.KAIJU_M_HANE,    WING | MALE | KAIJU },
        { MonsterSpecies.KAIJU_F_HANE,    WING | FEMALE | KAIJU },

        { MonsterSpecies.DEBU_M_HANE,     WING | MALE | DEBU },
        { MonsterSpecies.DEBU_F_HANE,     WING | FEMALE | DEBU },

        { MonsterSpecies.NATIVE_M_HANE,   WING | MALE | NATIVE },
        { MonsterSpecies.NATIVE_F_HANE,   WING | FEMALE | NATIVE },


        { MonsterSpecies.SNAIL_M_HANE,   WING | MALE | SNAIL },
        { MonsterSpecies.SNAIL_F_HANE,   WING | FEMALE | SNAIL },

        { MonsterSpecies.ELEPHANT_M_HANE, WING | MALE | ELEPHANT },
        { MonsterSpecies.ELEPHANT_F_HANE, WING | FEMALE | ELEPHANT },

        { MonsterSpecies.KAZE_M_HANE,     WING | MALE | KAZE },
        { MonsterSpecies.KAZE_F_HANE,     WING | FEMALE | KAZE },

        { MonsterSpecies.TOKAGE_M_HANE,   WING | MALE | TOKAGE },
        { MonsterSpecies.TOKAGE_F_HANE,   WING | FEMALE | TOKAGE },

        { MonsterSpecies.SNAIL_BABY_M_HANE,   WING | MALE | SNAIL | BABY },
        { MonsterSpecies.SNAIL_BABY_F_HANE,   WING | FEMALE | SNAIL | BABY },

        { MonsterSpecies.ELEPHANT_BABY_M_HANE, WING | MALE | ELEPHANT | BABY },
        { MonsterSpecies.ELEPHANT_BABY_F_HANE, WING | FEMALE | ELEPHANT | BABY },

        { MonsterSpecies.KAZE_BABY_M_HANE,     WING | MALE | KAZE | BABY },
        { MonsterSpecies.KAZE_BABY_F_HANE,     WING | FEMALE | KAZE | BABY },

        { MonsterSpecies.TOKAGE_BABY_M_HANE,   WING | MALE | TOKAGE | BABY },
        { MonsterSpecies.TOKAGE_BABY_F_HANE,   WING | FEMALE | TOKAGE | BABY },


        { MonsterSpecies.WORM_M_KIBA,     FANG | MALE | WORM },
        { MonsterSpecies.WORM_F_KIBA,     FANG | FEMALE | WORM },

        { MonsterSpecies.FROG_M_KIBA,     FANG | MALE | FROG },
        { MonsterSpecies.FROG_F_KIBA,     FANG | FEMALE | FROG },

        { MonsterSpecies.KAIJU_M_KIBA,    FANG | MALE | KAIJU },
        { MonsterSpecies.KAIJU_F_KIBA,    FANG | FEMALE | KAIJU },

        { MonsterSpecies.DEBU_M_KIBA,     FANG | MALE | DEBU },
        { MonsterSpecies.DEBU_F_KIBA,     FANG | FEMALE | DEBU },

        { MonsterSpecies.NATIVE_M_KIBA,   FANG | MALE | NATIVE },
        { MonsterSpecies.NATIVE_F_KIBA,   FANG | FEMALE | NATIVE },


        { MonsterSpecies.SNAIL_M_KIBA,   FANG | MALE | SNAIL },
        { MonsterSpecies.SNAIL_F_KIBA,   FANG | FEMALE | SNAIL },

        { MonsterSpecies.ELEPHANT_M_KIBA, FANG | MALE | ELEPHANT },
        { MonsterSpecies.ELEPHANT_F_KIBA, FANG | FEMALE | ELEPHANT },

        { MonsterSpecies.KAZE_M_KIBA,     FANG | MALE | KAZE },
        { MonsterSpecies.KAZE_F_KIBA,     FANG | FEMALE | KAZE },

        { MonsterSpecies.TOKAGE_M_KIBA,   FANG | MALE | TOKAGE },
        { MonsterSpecies.TOKAGE_F_KIBA,   FANG | FEMALE | TOKAGE },

        { MonsterSpecies.SNAIL_BABY_M_KIBA,   FANG | MALE | SNAIL | BABY },
        { MonsterSpecies.SNAIL_BABY_F_KIBA,   FANG | FEMALE | SNAIL | BABY },

        { MonsterSpecies.ELEPHANT_BABY_M_KIBA, FANG | MALE | ELEPHANT | BABY },
        { MonsterSpecies.ELEPHANT_BABY_F_KIBA, FANG | FEMALE | ELEPHANT | BABY },

        { MonsterSpecies.KAZE_BABY_M_KIBA,     FANG | MALE | KAZE | BABY },
        { MonsterSpecies.KAZE_BABY_F_KIBA,     FANG | FEMALE | KAZE | BABY },

        { MonsterSpecies.TOKAGE_BABY_M_KIBA,   FANG | MALE | TOKAGE | BABY },
        { MonsterSpecies.TOKAGE_BABY_F_KIBA,   FANG | FEMALE | TOKAGE | BABY },


        { MonsterSpecies.WORM_M_SHIPPO,     TAIL | MALE | WORM },
        { MonsterSpecies.WORM_F_SHIPPO,     TAIL | FEMALE | WORM },

        { MonsterSpecies.FROG_M_SHIPPO,     TAIL | MALE | FROG },
        { MonsterSpecies.FROG_F_SHIPPO,     TAIL | FEMALE | FROG },

        { MonsterSpecies.KAIJU_M_SHIPPO,    TAIL | MALE | KAIJU },
        { MonsterSpecies.KAIJU_F_SHIPPO,    TAIL | FEMALE | KAIJU },

        { MonsterSpecies.DEBU_M_SHIPPO,     TAIL | MALE | DEBU },
        { MonsterSpecies.DEBU_F_SHIPPO,     TAIL | FEMALE | DEBU },

        { MonsterSpecies.NATIVE_M_SHIPPO,   TAIL | MALE | NATIVE },
        { MonsterSpecies.NATIVE_F_SHIPPO,   TAIL | FEMALE | NATIVE },


        { MonsterSpecies.SNAIL_M_SHIPPO,   TAIL | MALE | SNAIL },
        { MonsterSpecies.SNAIL_F_SHIPPO,   TAIL | FEMALE | SNAIL },

        { MonsterSpecies.ELEPHANT_M_SHIPPO, TAIL | MALE | ELEPHANT },
        { MonsterSpecies.ELEPHANT_F_SHIPPO, TAIL | FEMALE | ELEPHANT },

        { MonsterSpecies.KAZE_M_SHIPPO,     TAIL | MALE | KAZE },
        { MonsterSpecies.KAZE_F_SHIPPO,     TAIL | FEMALE | KAZE },

        { MonsterSpecies.TOKAGE_M_SHIPPO,   TAIL | MALE | TOKAGE },
        { MonsterSpecies.TOKAGE_F_SHIPPO,   TAIL | FEMALE | TOKAGE },

        { MonsterSpecies.SNAIL_BABY_M_SHIPPO,   TAIL | MALE | SNAIL | BABY },
        { MonsterSpecies.SNAIL_BABY_F_SHIPPO,   TAIL | FEMALE | SNAIL | BABY },

        { MonsterSpecies.ELEPHANT_BABY_M_SHIPPO, TAIL | MALE | ELEPHANT | BABY },
        { MonsterSpecies.ELEPHANT_BABY_F_SHIPPO, TAIL | FEMALE | ELEPHANT | BABY },

        { MonsterSpecies.KAZE_BABY_M_SHIPPO,     TAIL | MALE | KAZE | BABY },
        { MonsterSpecies.KAZE_BABY_F_SHIPPO,     TAIL | FEMALE | KAZE | BABY },

        { MonsterSpecies.TOKAGE_BABY_M_SHIPPO,   TAIL | MALE | TOKAGE | BABY },
        { MonsterSpecies.TOKAGE_BABY_F_SHIPPO,   TAIL | FEMALE | TOKAGE | BABY },


        { MonsterSpecies.WORM_M_TSUNO,     HORN | MALE | WORM },
        { MonsterSpecies.WORM_F_TSUNO,     HORN | FEMALE | WORM },

        { MonsterSpecies.FROG_M_TSUNO,     HORN | MALE | FROG },
        { MonsterSpecies.FROG_F_TSUNO,     HORN | FEMALE | FROG },

        { MonsterSpecies.KAIJU_M_TSUNO,    HORN | MALE | KAIJU },
        { MonsterSpecies.KAIJU_F_TSUNO,    HORN | FEMALE | KAIJU },

        { MonsterSpecies.DEBU_M_TSUNO,     HORN | MALE | DEBU },
        { MonsterSpecies.DEBU_F_TSUNO,     HORN | FEMALE | DEBU },

        { MonsterSpecies.NATIVE_M_TSUNO,   HORN | MALE | NATIVE },
        { MonsterSpecies.NATIVE_F_TSUNO,   HORN | FEMALE | NATIVE },


        { MonsterSpecies.SNAIL_M_TSUNO,   HORN | MALE | SNAIL },
        { MonsterSpecies.SNAIL_F_TSUNO,   HORN | FEMALE | SNAIL },

        { MonsterSpecies.ELEPHANT_M_TSUNO, HORN | MALE | ELEPHANT },
        { MonsterSpecies.ELEPHANT_F_TSUNO, HORN | FEMALE | ELEPHANT },

        { MonsterSpecies.KAZE_M_TSUNO,     HORN | MALE | KAZE },
        { MonsterSpecies.KAZE_F_TSUNO,     HORN | FEMALE | KAZE },

        { MonsterSpecies.TOKAGE_M_TSUNO,   HORN | MALE | TOKAGE },
        { MonsterSpecies.TOKAGE_F_TSUNO,   HORN | FEMALE | TOKAGE },

        { MonsterSpecies.SNAIL_BABY_M_TSUNO,   HORN | MALE | SNAIL | BABY },
        { MonsterSpecies.SNAIL_BABY_F_TSUNO,   HORN | FEMALE | SNAIL | BABY },

        { MonsterSpecies.ELEPHANT_BABY_M_TSUNO, HORN | MALE | ELEPHANT | BABY },
        { MonsterSpecies.ELEPHANT_BABY_F_TSUNO, HORN | FEMALE | ELEPHANT | BABY },

        { MonsterSpecies.KAZE_BABY_M_TSUNO,     HORN | MALE | KAZE | BABY },
        { MonsterSpecies.KAZE_BABY_F_TSUNO,     HORN | FEMALE | KAZE | BABY },

        { MonsterSpecies.TOKAGE_BABY_M_TSUNO,   HORN | MALE | TOKAGE | BABY },
        { MonsterSpecies.TOKAGE_BABY_F_TSUNO,   HORN | FEMALE | TOKAGE | BABY },

        { MonsterSpecies.WORM_M_WHITE,     WHITE | MALE | WORM },
        { MonsterSpecies.WORM_F_WHITE,     WHITE | FEMALE | WORM },

        { MonsterSpecies.FROG_M_WHITE,     WHITE | MALE | FROG },
        { MonsterSpecies.FROG_F_WHITE,     WHITE | FEMALE | FROG },

        { MonsterSpecies.KAIJU_M_WHITE,    WHITE | MALE | KAIJU },
        { MonsterSpecies.KAIJU_F_WHITE,    WHITE | FEMALE | KAIJU },

        { MonsterSpecies.DEBU_M_WHITE,     WHITE | MALE | DEBU },
        { MonsterSpecies.DEBU_F_WHITE,     WHITE | FEMALE | DEBU },

        { MonsterSpecies.NATIVE_M_WHITE,   WHITE | MALE | NATIVE },
        { MonsterSpecies.NATIVE_F_WHITE,   WHITE | FEMALE | NATIVE },


        { MonsterSpecies.SNAIL_M_WHITE,   WHITE | MALE | SNAIL },
        { MonsterSpecies.SNAIL_F_WHITE,   WHITE | FEMALE | SNAIL },

        { MonsterSpecies.ELEPHANT_M_WHITE, WHITE | MALE | ELEPHANT },
        { MonsterSpecies.ELEPHANT_F_WHITE, WHITE | FEMALE | ELEPHANT },

        { MonsterSpecies.KAZE_M_WHITE,     WHITE | MALE | KAZE },
        { MonsterSpecies.KAZE_F_WHITE,     WHITE | FEMALE | KAZE },

        { MonsterSpecies.TOKAGE_M_WHITE,   WHITE | MALE | TOKAGE },
        { MonsterSpecies.TOKAGE_F_WHITE,   WHITE | FEMALE | TOKAGE },

        { MonsterSpecies.SNAIL_BABY_M_WHITE,   WHITE | MALE | SNAIL | BABY },
        { MonsterSpecies.SNAIL_BABY_F_WHITE,   WHITE | FEMALE | SNAIL | BABY },

        { MonsterSpecies.ELEPHANT_BABY_M_WHITE, WHITE | MALE | ELEPHANT | BABY },
        { MonsterSpecies.ELEPHANT_BABY_F_WHITE, WHITE | FEMALE | ELEPHANT | BABY },

        { MonsterSpecies.KAZE_BABY_M_WHITE,     WHITE | MALE | KAZE | BABY },
        { MonsterSpecies.KAZE_BABY_F_WHITE,     WHITE | FEMALE | KAZE | BABY },

        { MonsterSpecies.TOKAGE_BABY_M_WHITE,   WHITE | MALE | TOKAGE | BABY },
        { MonsterSpecies.TOKAGE_BABY_F_WHITE,   WHITE | FEMALE | TOKAGE | BABY },
    };

    /// <summary>
    /// Creates a MonsterSpecies from int, or defaultValue if id is undefined.
    /// </summary>
    public static MonsterSpecies FromInt(int id, MonsterSpecies defaultValue = MonsterSpecies.WORM_M) {
        // Enum.IsDefined accepts only the numeric value of a named member, so an id with no named
        // member falls to defaultValue. A defined id still needs an entry in kFlags before the
        // extension methods below can use it.
        if (Enum.IsDefined(typeof(MonsterSpecies), id)) {
            return (MonsterSpecies)id;
        } else {
            return defaultValue;
        }
    }

    /// <summary>
    /// Each kind test ANDs the species' bit set with one kind bit, so sex, baby and equipment bits
    /// do not affect the answer. For example, WORM_F_SHIPPO is TAIL | FEMALE | WORM = 0x11001, and
    /// 0x11001 &amp; 0x1 = 1, so IsWorm is true.
    /// </summary>
    public static bool IsWorm(this MonsterSpecies species) {
        return (kFlags[species] & WORM) != 0;
    }

    public static bool IsFrog(this MonsterSpecies species) {
        return (kFlags[species] & FROG) != 0;
    }

    public static bool IsKaiju(this MonsterSpecies species) {
        return (kFlags[species] & KAIJU) != 0;
    }

    public static bool IsNative(this MonsterSpecies species) {
        return (kFlags[species] & NATIVE) != 0;
    }

    public static bool IsDebu(this MonsterSpecies species) {
        return (kFlags[species] & DEBU) != 0;
    }

    public static bool IsSnail(this MonsterSpecies species) {
        return (kFlags[species] & SNAIL) != 0;
    }

    public static bool IsElephant(this MonsterSpecies species) {
        return (kFlags[species] & ELEPHANT) != 0;
    }

    public static bool IsKaze(this MonsterSpecies species) {
        return (kFlags[species] & KAZE) != 0;
    }

    public static bool IsTokage(this MonsterSpecies species) {
        return (kFlags[species] & TOKAGE) != 0;
    }

    /// <summary>
    /// Tests all four weather bits at once, so it is true for any SNAIL, ELEPHANT, KAZE or TOKAGE
    /// species, whether baby or not and with or without an equipment bit.
    /// </summary>
    public static bool IsWeather(this MonsterSpecies species) {
        return (kFlags[species] & WEATHER) != 0;
    }

    /// <summary>
    /// In kFlags, BABY appears only together with a weather kind, so a true result here also means
    /// IsWeather is true.
    /// </summary>
    public static bool IsBaby(this MonsterSpecies species) {
        return (kFlags[species] & BABY) != 0;
    }

    /// <summary>
    /// Scans every pair in kFlags and needs the whole bit set to match exactly, so a flag missing
    /// its sex bit or carrying two equipment bits finds nothing. For example, 0x8002 (MALE | FROG)
    /// returns FROG_M. The scan is linear in the size of the table.
    /// </summary>
    public static MonsterSpecies GetMonsterIdFromFlag(int flag) {
        foreach (var pair in kFlags) {
            if (pair.Value == flag) {
                return pair.Key;
            }
        }

        // When nothing matches, it logs the flag in hex and returns WORM_M instead of throwing, so
        // callers cannot tell a failed lookup from a real WORM_M result.
        Debug.LogError(string.Format("Cannot find monsterId for {0:X}", flag));
        return MonsterSpecies.WORM_M;
    }

    /// <summary>
    /// Returns the species with the same kind and sex as monsterId but carrying the given
    /// equipment. It does this by rewriting the equipment bits of the bit set and looking the
    /// result up again in kFlags.
    /// </summary>
    public static MonsterSpecies GetEquippedMonsterId(this MonsterSpecies monsterId, Equipment.Type equipment) {
        // Weather kinds and babies come back as they are, so their equipment bits never change
        // through this method; every baby in kFlags is also a weather kind.
        if (monsterId.IsWeather() || monsterId.IsBaby()) return monsterId;
        int flag = kFlags[monsterId];
        // Clearing the whole EQUIPMENT mask first makes the new equipment replace the old one.
        // Without this step, adding WING to a FANG species would give two equipment bits, which no
        // entry has, and the lookup would fall back to WORM_M.
        flag &= ~EQUIPMENT;
        // Worked case: WORM_M_KIBA is FANG | MALE | WORM = 0x8801. Clearing the mask gives 0x8001,
        // and adding WING (0x400) gives 0x8401, which GetMonsterIdFromFlag finds as WORM_M_HANE.
        // NONE, and any Equipment.Type value not listed here, leaves the bare species with no
        // equipment.
        switch (equipment) {
        case Equipment.Type.NONE: break; // do nothing
        case Equipment.Type.WING:  flag |= WING;  break;
        case Equipment.Type.FANG:  flag |= FANG;  break;
        case Equipment.Type.TAIL:  flag |= TAIL;  break;
        case Equipment.Type.HORN:  flag |= HORN;  break;
        case Equipment.Type.WHITE: flag |= WHITE; break;
        }
        // If the rebuilt flag has no entry, this call logs an error and returns WORM_M rather than
        // monsterId.
        return GetMonsterIdFromFlag(flag);
    }

    /// <summary>
    /// Exposes the raw bit set for callers that test or build flags themselves; like the kind
    /// tests, it throws for a species that is not in kFlags.
    /// </summary>
    public static int GetFlag(this MonsterSpecies monsterId) {
        return kFlags[monsterId];
    }
}
