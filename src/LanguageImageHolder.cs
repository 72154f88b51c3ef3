/*
 * Holds one language's set of UI textures as inspector fields. In Awake it gathers them into
 * allTextures in a fixed order. LocalizationManager clones the chosen language's holder and reads
 * that list by index, so position in the list is what links a texture to its key.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageImageHolder : MonoBehaviour {
    public Texture level_complete;
    public Texture collect;
    public Texture collect_2x;
    public Texture enter_name_pallet;
    public Texture game_paused;
    public Texture languages_text;
    public Texture settings_text;
    public Texture you_earned_text;
    public Texture level_complete_bonus;
    public Texture level_failed_bonus;
    public Texture offline_earning;
    public Texture first_time_bonus;
    public Texture select_player;
    public Texture selected_player;
    public Texture select_player_bg;
    public Texture unlock_now;
    public Texture unlock_All;
    public Texture title;
    public Texture help;
    public Texture noInternetConnection;

    /// <summary>
    /// Hidden from the inspector but still serialized, so Unity creates the list; Awake only
    /// appends, so it expects the list to start empty.
    /// </summary>
    [HideInInspector]
    public List<Texture> allTextures;

    void Awake() {
        // This order must match LocalizationManager.Image_keys, level_complete at 0 through
        // noInternetConnection at 19, because keys are cast to ints and used as indexes; an
        // unassigned field still takes its slot as null.
        allTextures.Add(this.level_complete);
        allTextures.Add(this.collect);
        allTextures.Add(this.collect_2x);
        allTextures.Add(this.enter_name_pallet);
        allTextures.Add(this.game_paused);
        allTextures.Add(this.languages_text);
        allTextures.Add(this.settings_text);
        allTextures.Add(this.you_earned_text);
        allTextures.Add(this.level_complete_bonus);
        allTextures.Add(this.level_failed_bonus);
        allTextures.Add(this.offline_earning);
        allTextures.Add(this.first_time_bonus);
        allTextures.Add(this.select_player);
        allTextures.Add(this.selected_player);
        allTextures.Add(this.select_player_bg);
        allTextures.Add(this.unlock_now);
        allTextures.Add(this.unlock_All);
        allTextures.Add(this.title);
        allTextures.Add(this.help);
        allTextures.Add(this.noInternetConnection);

    }
}
