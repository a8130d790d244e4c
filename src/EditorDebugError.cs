/*
 * Formats error messages about a type into one shared StringBuilder and, when asked, pushes the
 * text to UserAnalytics. Each public method appends its message and then calls SendMessage, which
 * empties the builder so the next message starts clean.
 */
using UnityEngine;
using System.Text;
using System;

public static class EditorDebugError {
    private static StringBuilder sb = new StringBuilder();

	public static void ComponentIsNull(Type type, Type component, bool IsSendAnalytics) {
		sb.Append("ERROR ").Append(type).Append(": Component ").Append(component).Append(" is null");
        SendMessage(IsSendAnalytics);
	}

    public static void DublicateScript(Type type, GameObject firstGo, GameObject curGo, bool IsSendAnalytics) {
		// A missing or destroyed GameObject tests false and adds an empty name instead of
		// throwing.
		sb.Append("ERROR ").Append(type).Append(": Dublicate on ").Append(curGo ? curGo.name : string.Empty).Append(". First on ").Append(firstGo ? firstGo.name : string.Empty);
        SendMessage(IsSendAnalytics);
    }

    private static void SendMessage(bool send) {
        if(send) UserAnalytics.PushMessageSent(sb.ToString());
        sb.Remove(0, sb.Length);
    }

    public static void ObjectIsNull(Type type, string name, bool IsSendAnalytics) {
		sb.Append("ERROR ").Append(type).Append(": Object ").Append(name).Append(" is null");
        SendMessage(IsSendAnalytics);
    }

    public static void AnyError(Type type, string sendText, bool IsSendAnalytics) {
        sb.Append("ERROR ").Append(type).Append(": ").Append(sendText);
        SendMessage(IsSendAnalytics);
    }
}
