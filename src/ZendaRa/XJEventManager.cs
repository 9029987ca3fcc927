/*
 * Routes game events by XJEventType to EventHandler delegates, keeping one combined delegate per
 * type. Posting calls every callback in the order they were added. Delayed posts run as a
 * coroutine on a MonoBehaviour the caller supplies. IapEventArgs carries a purchase result and
 * product id as the event payload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 操作类型，操作成功还是失败
    /// </summary>
    public class IapEventArgs : EventArgs
    {
        public IapEventArgs(bool success, string id)
        {
            Success = success;
            iapProductId = id;
        }

        public virtual bool Success { get; set; }
        public virtual string iapProductId { get; set; }
    }

    public class XJEventManager
    {
        /// <summary>
        /// RemoveListener deletes a key once its delegate becomes empty. PostNotification uses that
        /// to decide whether anyone is listening.
        /// </summary>
        Dictionary<XJEventType, EventHandler> xjEventDictionary;

        public XJEventManager()
        {
            xjEventDictionary = new Dictionary<XJEventType, EventHandler>();
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="callback"></param>
        public void AddListener(XJEventType eventType, EventHandler callback)
        {
            // Adding the same callback twice keeps both copies, so it runs twice per post and
            // needs two removals.
            if (xjEventDictionary.ContainsKey(eventType))
            {
                xjEventDictionary[eventType] += callback;
            }
            else
            {
                xjEventDictionary.Add(eventType, callback);
            }
        }

        /// <summary>
        /// 解绑
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="callback"></param>
        public void RemoveListener(XJEventType eventType, EventHandler callback)
        {
            // Delegate subtraction removes the last matching copy. A callback that was never added
            // leaves the delegate unchanged.
            if (xjEventDictionary.ContainsKey(eventType))
            {
                // Removing the last callback deletes the key, so a later post finds no listener.
                xjEventDictionary[eventType] -= callback;
                if (xjEventDictionary[eventType] == null)
                {
                    xjEventDictionary.Remove(eventType);
                }
            }
            else
            {
                Debug.LogWarning("移除时间回调失败，字典中无此类型事件");
            }
        }

        /// <summary>
        /// 发送通知
        /// </summary>
        /// <param name="eventType">事件类型</param>
        /// <param name="sender">发起者</param>
        /// <param name="args">传递的参数</param>
        public void PostNotification(XJEventType eventType, object sender, EventArgs args)
        {
            if (xjEventDictionary.ContainsKey(eventType))
            {
                // Handlers run synchronously in the order they were added. An exception in one
                // skips the rest and reaches the caller.
                xjEventDictionary[eventType](sender, args);
            }
            else
            {
                Debug.LogWarning("发送 " + eventType.ToString() + " 通知失败，无监听者");
            }
        }

        /// <summary>
        /// 发送一个延迟通知
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <param name="owner"></param>
        /// <param name="delayTime"></param>
        public void PostNotificationDelay(XJEventType eventType, object sender, EventArgs args, MonoBehaviour owner,
            float delayTime)
        {
            // The coroutine belongs to owner, so disabling or destroying owner's object before the
            // delay ends drops the notification.
            owner.StartCoroutine(PostNotification(eventType, sender, args, delayTime));
        }

        /// <summary>
        /// 延迟协程
        /// </summary>
        /// <param name="eventType">事件类型</param>
        /// <param name="sender">发起者</param>
        /// <param name="args">数据</param>
        /// <param name="delayTime">延迟时间</param>
        /// <returns></returns>
        IEnumerator PostNotification(XJEventType eventType, object sender, EventArgs args, float delayTime)
        {
            // With a delay of zero or less there is no yield, so the post happens at once, inside
            // the PostNotificationDelay call. WaitForSeconds uses scaled time, so a time scale of
            // 0 holds the post back.
            if (delayTime > 0)
                yield return new WaitForSeconds(delayTime);
            PostNotification(eventType, sender, args);
        }

        public void RemoveAllListener(XJEventType eventType)
        {
            // Drops every callback for the type at once. A missing key is ignored silently, with
            // no warning.
            xjEventDictionary.Remove(eventType);
        }
    }
}
