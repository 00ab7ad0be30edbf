/*
 * Stand-in for the USB prototyping board and its driver DLL (AID.dll).
 * Not the real driver: built into libAID.so, it simulates one board attached,
 * with a 2 MiB flash in 32 sectors of 64 kB kept in memory while the program
 * runs, answering the Prototyping Board Manager's protocol (see RppMainForm:
 * requestOperation, READ, WRITE, ERASE) and echoing any other byte back as a
 * loopback design would.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define FLASH_SIZE   0x200000u
#define SECTOR_SIZE  0x10000u

/* values of the MSG enum in PBMEnums.cs */
enum { OK = 1, SECTOR_SA_ERROR = 3, ERASE_OP = 4, READ_OP = 5, WRITE_OP = 6, WRITE_SWAP_OP = 7 };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static uint8_t flash[FLASH_SIZE];
static int flash_ready;
static int opened;

/* bytes the board has sent and the host has not read yet */
static uint8_t *rx;
static size_t rx_head, rx_tail, rx_capacity;

/* request being received: operation byte and 6 address bytes, then data bytes */
static uint8_t request[7];
static size_t request_length;
static uint32_t write_address, write_remaining;

static void drop_queues(void)
{
	rx_head = rx_tail = 0;
	request_length = 0;
	write_remaining = 0;
}

static void reply(const uint8_t *bytes, size_t count)
{
	if (rx_head == rx_tail) {
		rx_head = rx_tail = 0;
	}
	if (rx_tail + count > rx_capacity) {
		rx_capacity = (rx_tail + count) * 2;
		rx = realloc(rx, rx_capacity);
	}
	memcpy(rx + rx_tail, bytes, count);
	rx_tail += count;
}

static void reply_byte(uint8_t b)
{
	reply(&b, 1);
}

static void execute_request(void)
{
	uint8_t op = request[0];
	uint32_t sa = (request[1] << 16) | (request[2] << 8) | request[3];
	uint32_t ea = (request[4] << 16) | (request[5] << 8) | request[6];

	request_length = 0;
	if (sa > ea || ea >= FLASH_SIZE || (op == ERASE_OP && sa % SECTOR_SIZE != 0)) {
		reply_byte(SECTOR_SA_ERROR);
		return;
	}
	reply_byte(OK);
	switch (op) {
	case READ_OP:
		reply(flash + sa, ea - sa + 1);
		reply_byte(OK);
		break;
	case ERASE_OP:
		memset(flash + sa, 0xFF, SECTOR_SIZE);
		reply_byte(OK);
		break;
	default:	/* WRITE_OP, WRITE_SWAP_OP: the data bytes follow */
		write_address = sa;
		write_remaining = ea - sa + 1;
		break;
	}
}

static void receive(uint8_t b)
{
	if (write_remaining > 0) {
		flash[write_address++] = b;
		if (--write_remaining == 0) {
			reply_byte(OK);
		}
	} else if (request_length > 0) {
		request[request_length++] = b;
		if (request_length == sizeof request) {
			execute_request();
		}
	} else if (b >= ERASE_OP && b <= WRITE_SWAP_OP) {
		request[request_length++] = b;
	} else {
		reply_byte(b);
	}
}

uint32_t FT_ListDevices(void)
{
	return 1;
}

uint32_t FT_Open(void)
{
	pthread_mutex_lock(&lock);
	if (!flash_ready) {
		memset(flash, 0xFF, FLASH_SIZE);
		flash_ready = 1;
	}
	drop_queues();
	opened = 1;
	pthread_mutex_unlock(&lock);
	return 0;
}

uint32_t FT_Close(void)
{
	pthread_mutex_lock(&lock);
	drop_queues();
	opened = 0;
	pthread_mutex_unlock(&lock);
	return 0;
}

uint32_t FT_Write(const uint8_t *data, uint64_t size)
{
	uint32_t status;

	pthread_mutex_lock(&lock);
	status = opened ? 0 : 1;
	for (uint64_t i = 0; opened && i < size; ++i) {
		receive(data[i]);
	}
	pthread_mutex_unlock(&lock);
	return status;
}

uint32_t FT_GetStatus(uint64_t *rxsize, uint64_t *txsize)
{
	uint32_t status;

	pthread_mutex_lock(&lock);
	status = opened ? 0 : 1;
	*rxsize = opened ? rx_tail - rx_head : 0;
	*txsize = 0;
	pthread_mutex_unlock(&lock);
	return status;
}

uint32_t FT_Read(uint8_t *data, uint64_t size)
{
	size_t count;

	pthread_mutex_lock(&lock);
	count = opened ? rx_tail - rx_head : 0;
	if (count > size) {
		count = size;
	}
	if (count > 0) {
		memcpy(data, rx + rx_head, count);
		rx_head += count;
	}
	pthread_mutex_unlock(&lock);
	return (uint32_t) count;
}
