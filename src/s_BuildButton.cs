/*
 * Drives one build button that greys out when the current difficulty's mana is below its price and
 * copies its completed flag onto its build or destroy target. Build marks the button completed,
 * takes the mana and lets s_BuildingScreen close before running the target's Build as a callback.
 * The hover preview depends on frame order: PreviewUpdate(true) from hover handling shows it, and
 * the PreviewUpdate(false) from LateUpdate hides it on the first frame without a hover call.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Class that controls building button behavior.
/// </summary>
public class s_BuildButton: s_Button {
    // building that can build via this button
    public s_Building buildingTarget;
    // building that can destroy via this button
    public s_Building destroyTarget;

    public GameObject iconObj;
    public GameObject iconObj_gs;
    public GameObject priceObj;

    public TextMeshPro priceTxt;
    public TextMeshPro priceTxt_sm2;
    public SpriteRenderer manaSprRend;

    public int price = 5; 	// price value

    public Animation animationDuringBuilding;
    public bool animateButtonDuringBuilding = false;

    /// <summary>
    /// Copied onto the targets by UpdateTargets and set by Build; s_BuildGroup reads it to find
    /// prices, progress and the next unbuilt button.
    /// </summary>
    public bool completed;
    [Header("Test -----------")]
    public bool testCompleted;
    float timeCounter = 0;

    /// <summary>
    /// Set by a hover call so that the LateUpdate call in the same frame does not hide the preview.
    /// </summary>
    bool onOverTrigger = false;

    public void UpdateButton() {
        // Mana equal to the price still enables the button: with price 5, mana 4 disables it and
        // mana 5 enables it.
        if (price > s_Player.saveData.data[s_Player.saveData.difficulty].mana) {
            Disabled = true;
        } else {
            Disabled = false;
        }
        // In test mode, buttons flagged testCompleted count as built and are hidden.
        if (s_Common.buildingTestCompleted) {
            if (testCompleted) {
                completed = true;
                gameObject.SetActive(false);
            }
        }

        priceTxt.text = string.Format("x{0}", price);
        if (s_Common.lowQuality) {
            if (priceTxt_sm2 != null) {
                priceTxt_sm2.text = string.Format("x{0}", price);
            }
        }

        // When disabled, the button switches to the grey price color, the grey mana sprite and the
        // grey icon.
        if (Disabled) {
            priceTxt.color = s_BuildingScreen.instance.naPriceColor;
            manaSprRend.sprite = s_BuildingScreen.instance.spriteMana_gs;
        }
        else {
            priceTxt.color = s_BuildingScreen.instance.defaultPriceColor;
            manaSprRend.sprite = s_BuildingScreen.instance.spriteMana;
        }
        if (priceTxt_sm2 != null) {
            priceTxt_sm2.color = priceTxt.color;
        }

        iconObj.SetActive(!Disabled);
        iconObj_gs.SetActive(Disabled);

        // Targets are updated last, so every UpdateButton call also resyncs their Completed state.
        UpdateTargets();
    }

    public void UpdateTargets() {
        if (buildingTarget != null) {
            buildingTarget.Completed = completed;
        }
        if (destroyTarget != null) {
            destroyTarget.Completed = completed;
        }
    }

    public void PreviewUpdate(bool iOnOver) {
        // The build target takes priority when both targets are set.
        s_Building building = null;
        if (buildingTarget != null) {
            building = buildingTarget;
        } else {
            building = destroyTarget;
        }
        
        if (building != null) {
            if (building.previewObj != null) {
                if (iOnOver) {
                    onOverTrigger = true;
                    building.previewObj.SetActive(true);

                    if (building.hideOriginalObjOnPreview) {
                        building.buildingObj.SetActive(false);
                    }

                    if (building.hideObjectsOnPreview != null) {
                        for (int count = building.hideObjectsOnPreview.Length, i = 0; i < count; i++) {
                            if (building.hideObjectsOnPreview[i] != null) {
                                building.hideObjectsOnPreview[i].SetActive(false);
                            }
                        }
                    }
                } else {
                    // The first false call after a true one only clears the trigger; a second
                    // false in a row restores the building and the hidden objects.
                    if (onOverTrigger) {
                        onOverTrigger = false;
                    } else {
                        building.previewObj.SetActive(false);
                        if (building.hideOriginalObjOnPreview) {
                            building.buildingObj.SetActive(true);
                        }

                        if (building.hideObjectsOnPreview != null) {
                            for (int count = building.hideObjectsOnPreview.Length, i = 0; i < count; i++) {
                                if (building.hideObjectsOnPreview[i] != null) {
                                    building.hideObjectsOnPreview[i].SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public new void Update()
    {
        base.Update();
    }

    public void LateUpdate()
    {
        PreviewUpdate(false);
    }
    
    public void Build()
    {
        if (buildingTarget != null || destroyTarget != null) {
            s_BuildingScreen.instance.doStageAnimCheck = false;
            #region stage progress
            // completed must be set between the two GetLastCompletedStage calls. If marking this
            // button moves the last completed stage, doStageAnimCheck is turned back on.
            int lastCompleted = s_BuildingScreen.instance.GetLastCompletedStage();
            completed = true;
            int nowCompleted = s_BuildingScreen.instance.GetLastCompletedStage();
            if (lastCompleted != nowCompleted) {
                s_BuildingScreen.instance.doStageAnimCheck = true;
            }
            #endregion stage progress
            // decrease player mana value
			s_Player.saveData.data[s_Player.saveData.difficulty].mana -= price;

            // start building procedure
            if (buildingTarget != null) {
                // The coroutine runs on this button and passes the target's Build to
                // s_BuildingScreen.IClose as its callback.
                StartCoroutine(s_BuildingScreen.instance.IClose(
                    new s_BuildingScreen.Callback(buildingTarget.Build)
				));
            } else if (destroyTarget != null) {
                StartCoroutine(s_BuildingScreen.instance.IClose(
                    new s_BuildingScreen.Callback(destroyTarget.Build)
				));
            }

            if (animateButtonDuringBuilding && animationDuringBuilding != null) {
                // A copy of the button stays under the building screen to play the animation. The
                // copy's script is disabled so its Update and LateUpdate do not run, and the
                // original hides its icon and price.
                GameObject newObj = Instantiate(gameObject, transform.position, Quaternion.identity);
                newObj.transform.parent = s_BuildingScreen.instance.transform;
                s_BuildButton newButton = newObj.GetComponent<s_BuildButton>();
                if (newButton != null) {
                    newButton.enabled = false;
                    newButton.animationDuringBuilding.Play();
                }
                iconObj.SetActive(false);
                priceObj.SetActive(false);
            }
        }
    }

    public void Kill() {
        Destroy(gameObject);
    }

    public void StopAllFxs() {
        // GetComponentsInChildren includes this object's own particle systems and skips inactive
        // children by default.
        ParticleSystem[] particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
        if (particleSystems != null) {
            for (int count = particleSystems.Length, i = 0; i < count; i++) {
                if (particleSystems[i] != null) {
                    particleSystems[i].Stop();
                }
            }
        }
    }
}
