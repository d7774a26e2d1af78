/*
 * Holds the Kakao client ID and secret as shared read-only strings.
 */
using kakao.payment;
using UnityEngine;

public class Common
{
    public static readonly string KAKAO_CLIENT_ID =
        "YOUR_KAKAO_CLIENT_ID";

    public static readonly string KAKAO_CLIENT_SECRET =
        "YOUR_KAKAO_CLIENT_SECRET";
}
