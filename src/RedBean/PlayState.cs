namespace RedBean
{
    /// <summary>
    /// 팥죽 게임의 진행 단계. GamePlay가 정수값으로 gameViews와 인디케이터의 자식을 찾으므로
    /// 0부터 이어지는 값이어야 합니다.
    /// </summary>
    public enum PlayState
    {
        Step_1, // 재료 선택
        Step_2, // 팥죽 삶기
        Step_3  // 새알심 선택
    }
}
