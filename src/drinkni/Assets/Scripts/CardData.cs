/*
 * Holds one card's sprite name under Resources/Images and its rule text in Thai (cardCondition)
 * and English (cardEnCondition).
 */
using UnityEngine;

public class CardData
{
    public string cardImage;
    public string cardCondition;
    public string cardEnCondition;
    public CardData( string newCardImage, string newCardCondition, string newCardEnCondition )
    {
        cardImage = newCardImage;
        cardCondition = newCardCondition;
        cardEnCondition = newCardEnCondition;
    }
}
