/*
 * Inspector-serializable UnityEvent whose listeners receive a PromotDetailFillItem.
 */
using UnityEngine;
using UnityEngine.Events;
namespace PromotSystem
{
    [System.Serializable]
    public class PromotClickEvent : UnityEvent<PromotDetailFillItem>
    {
    }

}
