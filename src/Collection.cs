/*
 * Tracks the player's diamond balance and a count per collectable sprite, and writes both into
 * SaveLoadCollection.savedGame. Start loads the saved values and builds one UI row per sprite. A
 * row's sell button calls SellCollectable, which stores the chosen index and opens the diamonds
 * panel. That panel's handler, CollectDiamonds, lowers the stored count and pays diamonds. Rows
 * index collectables and collectableCounts with the same i, so the counts list needs at least as
 * many entries as there are sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Collection : MonoBehaviour
{
    public GameObject collectableRowPrefab;
    public Transform collecttableRawContent;
    public GameObject collectionRedRing;
    public BackgroundController bgController;
    public Image newCollectionImage;
    public LocalizationManager locale;
    [Space]
    public GameObject floatingCollectable;
    public GameObject newCollectablePanel;
    public GameObject collectionPanel;
    public GameObject collectDiamondsPanel;
    public int collectablePrice = 5;
    public List<Text> diamondsCountText;
    private List<CollectableRow> collectableRows = new List<CollectableRow>();
    /// <summary>
    /// Set by SellCollectable and read by CollectDiamonds, so it links the sell click to the later
    /// payout.
    /// </summary>
    public int collectableIndex;
    private int diamondsCount;

    /// <summary>
    /// The setter saves the value, rewrites every text as "x" plus the count, and shows the
    /// background red ring once the balance reaches bgController.bgPrice; with a price of 10, a
    /// balance of 10 or more shows it.
    /// </summary>
    public int DiamondsCount
    {
        get { return diamondsCount; }
        set
        {
            diamondsCount = value;
            SaveLoadCollection.savedGame.diamondsCount = diamondsCount;
            foreach(Text t in diamondsCountText)
            {
                t.text = "x" + diamondsCount;
            }
            if (diamondsCount >= bgController.bgPrice)
            {
                bgController.ShowBGRedRing();
            }
        }
    }

    [Space]
    public List<Sprite> collectables;
    /// <summary>
    /// Kept parallel to collectables by index; Start replaces it with the saved game's list.
    /// </summary>
    public List<int> collectableCounts;


    void Start()
    {
        // Assigning through the property rather than the field also refreshes the diamond texts on
        // load.
        DiamondsCount = SaveLoadCollection.savedGame.diamondsCount;
        collectableCounts = SaveLoadCollection.savedGame.collectableCounts;
        GenerateCollectionButtons();
    }

    private void GenerateCollectionButtons()
    {
        // Each child lookup depends on paths inside the row prefab; if a path is missing, Find
        // returns null and the GetComponent call after it throws.
        for(int i=0; i<collectables.Count; i++)
        {
            var newRow = Instantiate(collectableRowPrefab, collecttableRawContent);
            newRow.GetComponent<CollectableRow>().index = i;
            newRow.GetComponent<CollectableRow>().image = newRow.transform.Find("IconHolder/Image").GetComponent<Image>();
            newRow.GetComponent<CollectableRow>().image.sprite = collectables[i];
            newRow.GetComponent<CollectableRow>().countText = newRow.transform.Find("TextAmount").GetComponent<Text>();
            newRow.GetComponent<CollectableRow>().countText.text = "x" + collectableCounts[i];
            newRow.GetComponent<CollectableRow>().sellButton = newRow.transform.Find("ButtonSell").GetComponent<Button>();
            newRow.GetComponent<CollectableRow>().sellButton.interactable = collectableCounts[i] > 0;
            locale.SetLocalString(newRow.transform.Find("ButtonSell/TextSell").GetComponent<Text>(), locale.sellString);

            // The loop variable is copied so each listener captures its own index; capturing i
            // directly would make every button use the final value, collectables.Count.
            int index = i;
            newRow.GetComponent<CollectableRow>().sellButton.onClick.AddListener(() => SellCollectable(index));
            collectableRows.Add(newRow.GetComponent<CollectableRow>());
        }
    }

    public void UpdateCollectionPanel()
    {
        for (int i = 0; i < collectableRows.Count; i++)
        {
            collectableRows[i].countText.text = "x" + collectableCounts[i];
            collectableRows[i].sellButton.interactable = collectableCounts[i] > 0;
        }
    }

    public void ShowCollectonPanel()
    {
        UpdateCollectionPanel();
        collectionPanel.SetActive(true);
        collectionRedRing.SetActive(false);
    }


    public void HideNewCollectablePanel()
    {
        // Cancels the delayed Hide queued by ShowNewCollectablePanel, so a manual hide is not
        // followed by a second Hide trigger.
        LeanTween.cancelAll(this.gameObject);
        newCollectablePanel.GetComponent<Animator>().SetTrigger("Hide");
    }

    public void ShowNewCollectablePanel(int index)
    {
        collectionRedRing.SetActive(true);
        newCollectionImage.sprite = collectables[index];
        newCollectablePanel.SetActive(true);
        newCollectablePanel.GetComponent<Animator>().SetTrigger("Show");
        collectableCounts[index]++;
        // Hides the panel automatically after two seconds unless HideNewCollectablePanel cancelled
        // this call first.
        LeanTween.delayedCall(this.gameObject, 2f, () =>
        {
            newCollectablePanel.GetComponent<Animator>().SetTrigger("Hide");
        });
    }

    public void GetCollectable(int index)
    {
        collectableCounts[index]++;
        SaveLoadCollection.savedGame.collectableCounts = collectableCounts;
    }

    public void SellCollectable(int index)
    {
        if(collectableCounts[index] < 1)
        {
            Debug.Log("Trying to sell empty collectable " + index);
            return;
        }
        Debug.Log("Handle to sell SellCollectable " + index);

        collectableIndex = index;
        collectDiamondsPanel.SetActive(true);
    }

    public int AddCollectableToPinjata()
    {
        // The int overload excludes the maximum, so the result falls between 0 and Count minus 1.
        return UnityEngine.Random.Range(0, collectables.Count);
    }

    public void CollectDiamonds(bool isDouble)
    {
        if (collectableCounts[collectableIndex] >= 1)
        {
            Debug.Log("Trying to sell empty collectable " + collectableIndex);
            collectableCounts[collectableIndex]--;
            SaveLoadCollection.savedGame.collectableCounts = collectableCounts;
            UpdateCollectionPanel();
        }

        Debug.Log("Handle to sell CollectDiamonds " + isDouble);
        // With collectablePrice 5, a single payout adds 5 diamonds and a double payout adds 10.
        DiamondsCount += isDouble ? collectablePrice * 2 : collectablePrice;
        collectDiamondsPanel.SetActive(false);
    }

    public void CollectDoubleDiamonds()
    {
        // Only shows a rewarded video tagged "sell_collectable"; no diamonds are granted in this
        // method.
        FindObjectOfType<YumiMediationSDK_PongIdle>().ShowRewardedVideo("sell_collectable");
    }

    public void SpendDiamonds(int amount) // затратить алмазы
    {
        DiamondsCount -= amount;
    }
}
