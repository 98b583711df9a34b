// 메모리 변조 검사. 임의 값으로 채운 감시 블록과 그 CRC 를 가지고 있다가,
// CheckCRC 에서 다시 계산한 CRC 가 다르면(누군가 메모리를 고쳤으면) true.
public class MemoryChecker : ScriptSingleton<MemoryChecker>
{
    int[] guardBlock = new int[64];
    uint guardCrc;

    MemoryChecker()
    {
        System.Random random = new System.Random();
        for (int i = 0; i < guardBlock.Length; i++)
            guardBlock[i] = random.Next();

        guardCrc = Crc();
    }

    uint Crc()
    {
        uint crc = 0xffffffff;
        foreach (int value in guardBlock)
        {
            for (int shift = 0; shift < 32; shift += 8)
            {
                crc ^= (uint)(value >> shift) & 0xff;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xedb88320 : crc >> 1;
            }
        }
        return ~crc;
    }

    public bool CheckCRC()
    {
        return Crc() != guardCrc;
    }
}
