/*
 * Lists eight Google Analytics hit types, from page views to timing hits.
 */
using UnityEngine;
using System.Security.Cryptography;

public enum GoogleAnalyticsHitType { PAGEVIEW, APPVIEW, EVENT, TRANSACTION, ITEM, SOCIAL, EXCEPTION, TIMING };
