/*
 * Stores tutorial progress in PlayerPrefs as one integer per category. A step's value divided by
 * 1000 picks the category key, and the remainder is the step number that gets saved. The value
 * 9999 marks a whole category as done, and -1 is read when nothing is stored.
 */
using System;
using UnityEngine;

public class TutorialManager {

    // ==================== statics ==================== //

    private const String PREF_KEY_TUTORIAL_STEP_ = "tutorial_step_";

    private const int CATEGORY = 1000;
    private const int NONE = -1;
    private const int DONE = 9999;

    // ==================== methods ==================== //

    // peek save data

    public static Boolean HaveCategoryDone(TutorialStep step) {
        return PlayerPrefs.GetInt(GetKey(step), NONE) == DONE;
    }

    public static Boolean HaveStepDone(TutorialStep step) {
        // Example: step 2003 reads key tutorial_step_2 and counts as done once the stored value is
        // at least 3. A stored 9999 passes every step in that category, and the -1 default passes
        // none, not even step 0.
        return PlayerPrefs.GetInt(GetKey(step), NONE) >= GetCategoryStep(step);
    }

    // save data

    public static void SaveStepDone(TutorialStep step) {
        // The stored value is overwritten, not raised to the larger one, so saving an earlier step
        // lowers progress and replaces a 9999 category mark.
        PlayerPrefs.SetInt(GetKey(step), GetCategoryStep(step));
        PlayerPrefs.Save();
    }

    public static void SaveCategoryDone(TutorialStep step) {
        PlayerPrefs.SetInt(GetKey(step), DONE);
        PlayerPrefs.Save();
    }

    // util

    private static String GetKey(TutorialStep step) {
        // Integer division drops the step number, so step 2003 and step 2999 both map to category
        // 2.
        var category = ((int)step) / CATEGORY;
        return PREF_KEY_TUTORIAL_STEP_ + category;
    }

    private static int GetCategoryStep(TutorialStep step) {
        return ((int)step) % CATEGORY;
    }

    // progress

    public static void ResetProgress() {
        // Touches every category up to MAX's (values 0, 1000, ..., 20000).
        for(var i = 0; i <= (int)TutorialStep.MAX; i += CATEGORY) {
            PlayerPrefs.DeleteKey(GetKey((TutorialStep)i));
        }
        PlayerPrefs.Save();
    }

    public static void FinishAllProgress() {
        // Each multiple of 1000 cast to TutorialStep is step 0 of its category, so every category
        // key up to MAX's gets 9999.
        for(var i = 0; i <= (int)TutorialStep.MAX; i += CATEGORY) {
            SaveCategoryDone((TutorialStep)i);
        }
    }
}
