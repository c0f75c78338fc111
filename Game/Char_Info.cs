using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Character shop and stat data. Obscured types keep the values encrypted in memory.
/// </summary>
public class Char_Info
{
    // 기본 정보
    public C_COLOR color;                           // 1. 캐릭터 색상(RED, YELLOW BLUE)
    public ObscuredInt effect;                         // 2. 캐릭터 타입(FIRE, WATER, GRASS)
    public ObscuredString sprite;                      // 3. 캐릭터 스프라이트 이름
    public ObscuredInt price;                          // 4. 구매 비용
    public ObscuredInt price_Unit;                     // 5. 구매 비용 단위(P(oint), C(o)in)
    public ObscuredString char_Name;
    public ObscuredString char_Desc;                   // 6. 캐릭터 설명

    // 스킬 정보(3) / 기간(1) [캐릭터별 기본 5개]
    public ObscuredInt[] skill_Count;                  // 0. 스킬 개수 (.length 선언으로 인해서 11 개 정도 확보 필요)
    public ObscuredFloat[] skill_Time;                 // 1. 스킬 시간

    // lvUp 가격
    public ObscuredInt[] lvUp_Price;                   // 치장 슬롯 마다 사용하는 비용
    //---------------------------------------------------------------------------------------

    // 치장 정보 [캐릭터 치장 정보 기본 5]
    public ObscuredInt[] cos_SType;                    // 1. 치장 타입(얼굴, 몸통, 의상)
    public ObscuredInt[] cos_Stat;                     // 2. 치장 상태(기존, 저가, 잠김, 이벤트)
    public ObscuredInt[] cos_Price;                    // 3. 가격 코인(기본 30(클 4, 중 2, 일 2), 중급 50(클 5, 중 3, 일 2), 고급 80(클 7, 중 3, 일 2))
    public ObscuredInt[] cos_Price_Unit;               // 4. 비용 단위
    public ObscuredString[] cos_Name;                  // 5. 이름
    public ObscuredString[] cos_Skill;                 // 6. 스킬 이름

    public Char_Info()
    {
        color = C_COLOR.C_WHITE;
        effect = 0;
        sprite = string.Empty;
        price = 0;
        price_Unit = 0;
        char_Name = string.Empty;
        char_Desc = string.Empty;

        // Arrays get a fixed size here and every element is set explicitly, so no ObscuredString
        // is left null.
        skill_Count = new ObscuredInt[11];
        for (int i = 0; i < skill_Count.Length; i++) {
            skill_Count[i] = 0;
        }
        skill_Time = new ObscuredFloat[11];
        for (int i = 0; i < skill_Time.Length; i++) {
            skill_Time[i] = 0f;
        }

        cos_SType = new ObscuredInt[5];
        cos_Stat = new ObscuredInt[5];
        cos_Price = new ObscuredInt[5];
        cos_Price_Unit = new ObscuredInt[5];
        cos_Name = new ObscuredString[5];
        cos_Skill = new ObscuredString[5];
        for (int i = 0; i < 5; i++) {
            cos_SType[i] = 0;
            cos_Stat[i] = 0;
            cos_Price[i] = 0;
            cos_Price_Unit[i] = 0;
            cos_Name[i] = string.Empty;
            cos_Skill[i] = string.Empty;
        }

        // lvUp_Price has 10 entries, independent of the 5 costume slots.
        lvUp_Price = new ObscuredInt[10];
        for (int i = 0; i < lvUp_Price.Length; i++) {
            lvUp_Price[i] = 0;
        }
    }
}
